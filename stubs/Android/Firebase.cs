// Stand-in for Firebase (Android-only library): sign-in by phone makes a random 6-digit code, prints
// it as the SMS the phone received, and accepts only that code; the messaging token is fixed.
using System;
using System.Collections.Generic;

namespace Firebase
{
    public class FirebaseException : Java.Lang.Exception { public FirebaseException(string message) : base(message) { } }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();
        /// <summary>
        /// A fixed string in this stub, unlike Firebase, which gives the device's own messaging
        /// registration token.
        /// </summary>
        public string Token => "standin-messaging-token";
    }
}

namespace Firebase.Messaging { public class FirebaseMessagingService : Android.Content.ContextWrapper { } }

namespace Firebase.Auth
{
    public class PhoneAuthCredential : Java.Lang.Object
    {
        internal PhoneAuthCredential(string verificationId, string code) { Verification_Id = verificationId; Code = code; }
        internal string Verification_Id { get; }
        internal string Code { get; }
        public string SmsCode => Code;
    }

    public class PhoneAuthProvider : Java.Lang.Object
    {
        public static PhoneAuthProvider Instance { get; } = new PhoneAuthProvider();
        internal static readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        static readonly Random random = new Random();

        public class ForceResendingToken : Java.Lang.Object { }
        public abstract class OnVerificationStateChangedCallbacks : Java.Lang.Object
        {
            public virtual void OnCodeSent(string verificationId, ForceResendingToken forceResendingToken) { }
            public abstract void OnVerificationCompleted(PhoneAuthCredential credential);
            public abstract void OnVerificationFailed(FirebaseException exception);
            public virtual void OnCodeAutoRetrievalTimeOut(string verificationId) { }
        }

        /// <summary>Sends a new code to the number (printed as the phone's SMS) and tells the callbacks its verification id.</summary>
        public void VerifyPhoneNumber(string phoneNumber, long timeout, Java.Util.Concurrent.TimeUnit unit, Android.App.Activity activity, OnVerificationStateChangedCallbacks callbacks)
        {
            // This stub ignores timeout, unit and activity and never calls OnVerificationCompleted
            // or OnCodeAutoRetrievalTimeOut, unlike Firebase, which can verify automatically and
            // reports when auto-retrieval times out.
            if (string.IsNullOrWhiteSpace(phoneNumber))
            {
                StandIn.Phone.Post(() => callbacks.OnVerificationFailed(new FirebaseException("Invalid phone number.")));
                return;
            }
            string id = Guid.NewGuid().ToString("N");
            string code;
            lock (random) code = random.Next(0, 1000000).ToString("000000");
            codes[id] = code;
            StandIn.Phone.Print("sms to " + phoneNumber + ": your code is " + code);
            StandIn.Phone.Post(() => callbacks.OnCodeSent(id, new ForceResendingToken()));
        }

        public static PhoneAuthCredential GetCredential(string verificationId, string smsCode) => new PhoneAuthCredential(verificationId, smsCode);
    }

    public class FirebaseAuth : Java.Lang.Object
    {
        public static FirebaseAuth Instance { get; } = new FirebaseAuth();
        /// <summary>Succeeds only for the code that was sent under the credential's verification id.</summary>
        public Android.Gms.Tasks.Task SignInWithCredential(PhoneAuthCredential credential)
        {
            bool ok = credential?.Verification_Id != null && PhoneAuthProvider.codes.TryGetValue(credential.Verification_Id, out var code) && code == credential.Code;
            return new Sign_In(ok);
        }
        /// <summary>
        /// An empty body: this stub keeps no signed-in user, unlike Firebase, which signs out the
        /// current one.
        /// </summary>
        public void SignOut() { }

        class Sign_In : Android.Gms.Tasks.Task
        {
            readonly bool ok;
            public Sign_In(bool ok) { this.ok = ok; }
            public override bool IsSuccessful => ok;
            public override Java.Lang.Object Result => null;
            public override Java.Lang.Exception Exception => ok ? null : new FirebaseException("The verification code is invalid.");
        }
    }
}
