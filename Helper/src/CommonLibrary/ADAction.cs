namespace CommonLibrary
{
    /// <summary>What can be done to a directory object from the screens.</summary>
    public enum ADAction
    {
        EditObject,
        AccountCtl,
        ResetPassword,
        DeleteObject,
        DeleteUser,
        DeleteComputer,
        DisableUser,
        DisableComputer,
        Summary,
        AccountExpirationSetup,
        IntegrateExchange,
        HideFromGAL,
        MailForward,
        RemoveMemberships,
        OpenDoc,
        Forward,
        AccountDisable
    }
}
