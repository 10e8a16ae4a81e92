// Stand-in for the Fortumo SMS payment plug-in (namespace mp), with only the members that the
// game's scripts call. Not Fortumo's code, and no message is sent: a request is queued, its id comes
// from PullBroadcastMessageId on a later frame, and its answer is unpaid unless a test's own call
// sets paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace mp
{
    public enum MessageStatus { Billed, Failed }

    public class PaymentRequest
    {
        public string serviceId;
        public string appSecret;
        public string productName;
        public string displayString;
        public bool consumable;
    }

    public class PaymentResponse
    {
        public MessageStatus billingStatus;
        public string productName;
    }

    public static class MpUtils
    {
        // Set only by a test's own call; the game and the example never set it.
        public static bool paid;

        static bool logging;
        static long lastId;
        static readonly Dictionary<long, PaymentRequest> requests = new Dictionary<long, PaymentRequest>();
        static readonly Queue<long> broadcast = new Queue<long>();

        public static void SetLoggingEnabled(bool enabled) { logging = enabled; }

        public static void MakePayment(PaymentRequest request)
        {
            requests[++lastId] = request;
            broadcast.Enqueue(lastId);
            if (logging)
                Debug.Log("Fortumo request " + lastId + ": " + request.displayString + " " + request.productName);
        }

        public static long PullBroadcastMessageId() { return broadcast.Count > 0 ? broadcast.Dequeue() : 0; }

        public static void QueryPaymentResponse(long messageId, Action<PaymentResponse> callback)
        {
            PaymentRequest request = requests[messageId];
            callback(new PaymentResponse { productName = request.productName, billingStatus = paid ? MessageStatus.Billed : MessageStatus.Failed });
        }
    }
}
