/*
 * Enumerates the report kinds; CurrentSettings.AvailableTabPages turns each into a display name by
 * replacing underscores with spaces, so Users_WithExpiryDate shows as "Users WithExpiryDate".
 */
namespace CommonLibrary
{
    /// <summary>The reports and counts the program runs on directory objects.</summary>
    public enum AvailableFilters
    {
        /// <summary>
        /// None is the first member, so it is the value 0 and the default of the enum.
        /// </summary>
        None,
        All,
        AllDetail,
        Summary,
        HealthCheck,
        Custom,
        Referral,
        IndexNames,
        Timestamp,
        LockedOut,
        Deleted,
        Expired,
        ExpireInMonth,
        Inactive,
        GroupMembers,
        Enabled_Account,
        Disabled_Account,
        Adm_Sdholder_Obj,
        Deleted_Accounts,
        Users_Without_ExpiryDate,
        Users_WithExpiryDate,
        Recent_Changes,
        Users_With_Protected_SIDs,
        Users_With_Protected_SIDs_History,
        Inactive_Account,
        Inactivity_AccountDate_Range,
        AccidentalObjectDeletion,
        AccidentalObjectDeletion2,
        AccountExpiration,
        PasswordExpiration
    }
}
