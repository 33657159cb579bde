namespace GeneralLib.DesktopControls
{
    /// <summary>Directory object types; the names of the first ones are their LDAP class and category names, the last ones are kinds of notification mail.</summary>
    public enum ObjectType
    {
        User,
        Computer,
        Group,
        Contact,
        DefaultUser,
        IADUser,
        IADComputer,
        UserField,
        FieldUpdate,
        NameChange,
        AccountLifeCycle,
        Certification,
        Reminder
    }
}
