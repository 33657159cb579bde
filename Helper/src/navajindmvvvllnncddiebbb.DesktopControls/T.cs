namespace navajindmvvvllnncddiebbb.DesktopControls
{
    /// <summary>The key of ADActionUtil's encrypted string table (see Helper.Strings); the table is not part of the source.</summary>
    internal static class T
    {
        public static object r155s10p18s()
        {
            return null;
        }
    }
}
