// Stand-in for the game server that DsHttpsObject talks to, kept in this process. It answers
// the functions the game posts, in the JSON shapes the game reads:
// - userDataBackup {uid, data}: keeps the data under the uid; {success, info, detail}.
// - userDataRestore {uid}: {success, info, detail = the data kept}, or a failure when nothing is
//   kept for the uid.
// - getMailList {userId, listCount, page}: {result: [{mailId, message, sender, confirmation,
//   item}]}, one page of the user's mail; confirmMail {mailId: [...], isDel}: deletes the mails
//   (or marks them read when isDel is false); {success}.
// - confirmCoupon {coupon, userId}: {success, detail, item}; an unknown coupon fails with
//   detail -100 (unavailable), a coupon the user has used fails with -302 (already used).
// - getGooglePayLoad {userId, itemId, price}: issues a new payload {developerPayLoad,
//   createdTime}; the server keeps none, as it verifies nothing.
// - verifyGooglePayLoad {purchaseData}: always refuses, {success = false, detail}; the orders
//   it was asked about are kept for a test to read (Verifications).
// The mail and coupon tables start empty; only a test fills them. The store outlives a device
// restart (Engine.Reset); only Server.Reset() wipes it.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class DsHttpsObject
{
    public static class Server
    {
        private const int CouponUnavailable = -100;
        private const int CouponUsed = -302;
        private const int NoUserData = -1;
        private const int PurchaseRefused = -1;

        private class Mail
        {
            public string mailId;
            public string userId;
            public string message;
            public string sender;
            public bool confirmation;
            public string item;
        }

        private static readonly Dictionary<string, string> userData = new Dictionary<string, string>();
        private static readonly List<Mail> mails = new List<Mail>();
        private static readonly Dictionary<string, string> coupons = new Dictionary<string, string>();
        private static readonly HashSet<(string, string)> usedCoupons = new HashSet<(string, string)>();
        private static int lastMailId;

        // Stand-in only: each order it was asked to verify (purchaseData as the game sent it), in
        // order, for a test to read.
        public static readonly List<JObject> Verifications = new List<JObject>();

        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None
        };

        // Stand-in only: a test puts a gift mail for a user in the mail table. The item is in the
        // game's form, "item1?N!item2?N!...!gold?N". Returns the new mail's id.
        public static string AddMail(string userId, string message, string sender, string item)
        {
            Mail mail = new Mail
            {
                mailId = (++lastMailId).ToString(),
                userId = userId,
                message = message,
                sender = sender,
                item = item
            };
            mails.Add(mail);
            return mail.mailId;
        }

        // Stand-in only: the number of mails kept for a user, for a test to read.
        public static int MailCount(string userId)
        {
            return mails.Count(m => m.userId == userId);
        }

        // Stand-in only: a test puts a coupon in the coupon table. The code is matched as the
        // game sends it (spaces removed, upper case); the item is in the game's form,
        // "item1?N!...!gold?N". Each user may use a coupon once.
        public static void AddCoupon(string code, string item)
        {
            coupons[code] = item;
        }

        // Stand-in only: the data kept for a uid (Base64, as the game sent it), or null.
        public static string SavedData(string uid)
        {
            string data;
            userData.TryGetValue(uid, out data);
            return data;
        }

        // Stand-in only: a test calls this to start clean (no saved data, empty mail and coupon
        // tables).
        public static void Reset()
        {
            userData.Clear();
            mails.Clear();
            coupons.Clear();
            usedCoupons.Clear();
            lastMailId = 0;
            Verifications.Clear();
        }

        // The answer to a request as JSON text, or null with the reason when there is none.
        internal static string Handle(string funcName, string json, out string error)
        {
            error = null;
            JObject request;
            try
            {
                request = JsonConvert.DeserializeObject<JObject>(json, settings);
            }
            catch (JsonException e)
            {
                error = "request is not JSON: " + e.Message;
                return null;
            }
            if (request == null)
            {
                error = "request is empty";
                return null;
            }
            JObject answer;
            switch (funcName)
            {
                case "userDataBackup": answer = UserDataBackup(request); break;
                case "userDataRestore": answer = UserDataRestore(request); break;
                case "getMailList": answer = GetMailList(request); break;
                case "confirmMail": answer = ConfirmMail(request); break;
                case "confirmCoupon": answer = ConfirmCoupon(request); break;
                case "getGooglePayLoad": answer = GetGooglePayLoad(request); break;
                case "verifyGooglePayLoad": answer = VerifyGooglePayLoad(request); break;
                default:
                    error = "no such function";
                    return null;
            }
            return answer.ToString(Formatting.None);
        }

        private static JObject UserDataBackup(JObject request)
        {
            userData[(string)request["uid"]] = (string)request["data"];
            return new JObject { ["success"] = true, ["info"] = 0, ["detail"] = string.Empty };
        }

        private static JObject UserDataRestore(JObject request)
        {
            string data;
            if (!userData.TryGetValue((string)request["uid"], out data))
                return new JObject { ["success"] = false, ["info"] = NoUserData, ["detail"] = string.Empty };
            return new JObject { ["success"] = true, ["info"] = 0, ["detail"] = data };
        }

        private static JObject GetMailList(JObject request)
        {
            string userId = (string)request["userId"];
            int listCount = (int)request["listCount"];
            int page = (int)request["page"];
            JArray result = new JArray();
            foreach (Mail mail in mails.Where(m => m.userId == userId).Skip((page - 1) * listCount).Take(listCount))
            {
                result.Add(new JObject
                {
                    ["mailId"] = mail.mailId,
                    ["message"] = mail.message,
                    ["sender"] = mail.sender,
                    ["confirmation"] = mail.confirmation,
                    ["item"] = mail.item
                });
            }
            return new JObject { ["result"] = result };
        }

        private static JObject ConfirmMail(JObject request)
        {
            HashSet<string> ids = new HashSet<string>(request["mailId"].Values<string>());
            if ((bool)request["isDel"])
                mails.RemoveAll(m => ids.Contains(m.mailId));
            else
            {
                foreach (Mail mail in mails.Where(m => ids.Contains(m.mailId)))
                    mail.confirmation = true;
            }
            return new JObject { ["success"] = true };
        }

        private static JObject ConfirmCoupon(JObject request)
        {
            string code = (string)request["coupon"];
            string userId = (string)request["userId"];
            string item;
            if (!coupons.TryGetValue(code, out item))
                return new JObject { ["success"] = false, ["detail"] = CouponUnavailable, ["item"] = string.Empty };
            if (!usedCoupons.Add((code, userId)))
                return new JObject { ["success"] = false, ["detail"] = CouponUsed, ["item"] = string.Empty };
            return new JObject { ["success"] = true, ["detail"] = 0, ["item"] = item };
        }

        // Each purchase the user is about to make gets a payload of its own, stamped with the
        // server's clock (seconds since 1970).
        private static JObject GetGooglePayLoad(JObject request)
        {
            return new JObject
            {
                ["developerPayLoad"] = Guid.NewGuid().ToString("N"),
                ["createdTime"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()
            };
        }

        // Receipt verification stays in force: no purchase is ever confirmed.
        private static JObject VerifyGooglePayLoad(JObject request)
        {
            Verifications.Add((JObject)request["purchaseData"]);
            return new JObject { ["success"] = false, ["detail"] = PurchaseRefused };
        }
    }
}
