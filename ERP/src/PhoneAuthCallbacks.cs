using System;
using Firebase;
using Firebase.Auth;

namespace ERP
{
    /// <summary>
    /// Firebase's answers to a phone number verification. The verification id of the code sent
    /// is kept in MyStatic_Class._OTP_token, where the sign-up, forgot-password and OTP screens
    /// read it to check the code the user types.
    /// </summary>
    public class PhoneAuthCallbacks : PhoneAuthProvider.OnVerificationStateChangedCallbacks
    {
        public override void OnCodeSent(string verificationId, PhoneAuthProvider.ForceResendingToken forceResendingToken)
        {
            try
            {
                base.OnCodeSent(verificationId, forceResendingToken);
                MyStatic_Class._OTP_token = verificationId;
            }
            catch (Exception)
            {

            }
        }

        public override void OnVerificationCompleted(PhoneAuthCredential credential)
        {
        }

        public override void OnVerificationFailed(FirebaseException exception)
        {
        }
    }
}
