namespace CommonLibrary
{
    /// <summary>A password policy: ages in days, lockout times in minutes (0: never, or until an administrator unlocks).</summary>
    public class PasswordPolicyInfo
    {
        public string PolicyName;
        public int MinPasswordAge;
        public int MaxPasswordAge;
        public int PasswordHistoryLength;
        public int LockoutDuration;
        public int LockoutObservation;
        public int LockoutThreshold;
        public bool PasswordComplexity;
        public bool ReversibleEncryption;
    }

    /// <summary>A user's password and lockout state, with the policy that applies to it.</summary>
    public class UserPasswordAccountDetails
    {
        public PasswordPolicyInfo PolicyInfo { get; set; }
        public string LastPasswordSet { get; set; }
        public string BadPwdAttempt { get; set; }
        public bool PasswordNeverExpire { get; set; }
        public bool PasswordCannontChange { get; set; }
        public int BadPasswordCount { get; set; }
        public string LockoutTime { get; set; }
    }
}
