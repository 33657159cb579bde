namespace GeneralLib
{
    /// <summary>How an update writes its attributes: each one as it is set (keeping what succeeded), or all at once, discarding them all when that fails.</summary>
    public enum AttributeUpdationMode
    {
        BroadcastWithFailure,
        SetAttributeOnceFailIfExists
    }

    public enum PasswordChangeOptions
    {
        ChangeAtNextLogon,
        NeverExpires,
        CannotChange
    }

    /// <summary>Where a restored object goes: back to where it was, or to the target the caller names.</summary>
    public enum RestoreOptions
    {
        ORIGINAL_LOCATION,
        UPDATE_TARGET
    }

    /// <summary>The password and account flags a new (or restored) user gets.</summary>
    public class CreateUserBasicOptions
    {
        public string Password { get; set; }
        public int UserAccountControl { get; set; } = 512;
        public bool ChangePwdAtNextLogon { get; set; }
    }

    public static class Constants
    {
        /// <summary>The key of an object's data that carries the licence status a new user needs.</summary>
        public const string LicenseStatus = "LicenseStatus";
    }
}
