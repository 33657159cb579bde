/*
 * Reads Active Directory objects with LDAP searches and turns them into report rows, which it
 * hands back through the progress and add-record delegates. ExecuteReport builds an LDAP filter
 * from the report kind and its args, then usually passes it to SearchAndDisplayRootDse, which runs
 * one paged search and formats each column. Inactivity reports given an array go to
 * ExecuteAccurateLogonReport, which queries each listed domain controller and merges the tables,
 * and deletion reports can walk deleted objects themselves. GetColumnLoadedDataTableForFilter
 * supplies the column list and GetPropertyValue turns attribute values into text. The static
 * tombstoneLifetimeDays is shared: the deletion branch may overwrite it and later searches read
 * it, while the ref state flag is polled per result to stop a loop.
 */
using System;
using System.Data;
using System.Security.Principal;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

using System.IO;
using GeneralLib;
using GeneralLib.DesktopControls;
using CommonLibrary;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Globalization;

namespace Helper
{
  /// <summary>
  /// Every member is static, so the only state, tombstoneLifetimeDays, is shared by all callers and
  /// all concurrent reports.
  /// </summary>
  public class ADReportUtilNew
  {
    #region READ-IN AD
    /// <summary>
    /// Lifetime in days, added to deletion dates to get purge dates. It starts at 42 and is
    /// replaced by the directory's value when the deletion report reads one, and the new value
    /// stays for later calls.
    /// </summary>
    private static double tombstoneLifetimeDays = 42;
    /// <summary>
    /// Finds one object by distinguished name under the global scope setting. With no scope set it
    /// searches from the current domain's root, which needs the process to run in a domain.
    /// Otherwise it uses the connected DC, the scope and the stored credentials.
    /// </summary>
    public static SearchResult GetSearchResultFromDn(string objDn)
    {
      SearchResult result = null;
      try
      {
        DirectoryEntry obj = CurrentSettings.currentScopeMgmt == null ? Domain.GetCurrentDomain().GetDirectoryEntry() : new DirectoryEntry("LDAP://" + string.Format(CultureInfo.InvariantCulture, @"{0}/{1}", CurrentSettings.currentScopeMgmt.ConnectedDC, CurrentSettings.currentScopeMgmt.Scope), CurrentSettings.currentScopeMgmt.Username, CurrentSettings.currentScopeMgmt.Password);
        // The DN is escaped so characters such as parentheses or asterisks in it match literally
        // instead of changing the filter. For example "CN=a(b)" is sent as "CN=a\28b\29".
        using (DirectorySearcher ds = new DirectorySearcher(obj, "(distinguishedname=" + EscapeFilterValue(objDn) + ")"))
        {
          result = ds.FindOne();
        }
      }
      catch
      {

      }
      // Errors are swallowed, so null reaches the caller both when nothing matched and when the
      // bind or search threw.
      return result;
    }

    /// <summary>
    /// Same lookup as the overload above, but the scope comes from the argument instead of
    /// CurrentSettings, and a null scope falls back to the current domain.
    /// </summary>
    public static SearchResult GetSearchResultFromDn(string objDn, ScopeManagement scope)
    {
      SearchResult result = null;
      try
      {
        DirectoryEntry obj = scope == null ? Domain.GetCurrentDomain().GetDirectoryEntry() : new DirectoryEntry("LDAP://" + string.Format(CultureInfo.InvariantCulture, @"{0}/{1}", scope.ConnectedDC, scope.Scope), scope.Username, scope.Password);
        using (DirectorySearcher ds = new DirectorySearcher(obj, "(distinguishedname=" + EscapeFilterValue(objDn) + ")"))
        {
          result = ds.FindOne();
        }
      }
      catch
      {

      }

      return result;
    }

    /// <summary>
    /// Escapes the LDAP filter special characters as backslash and two hex digits. The backslash
    /// must be replaced first: otherwise the backslashes added for the other characters would be
    /// escaped again, and "a*" would end as "a\5c2a" instead of "a\2a". Null or empty input gives
    /// an empty string.
    /// </summary>
    private static string EscapeFilterValue(string value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return string.Empty;
      }
      return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
    }

    /// <summary>
    /// The match is exact and case-sensitive, which is why GetPropertyValue lowercases the
    /// attribute name before calling this.
    /// </summary>
    private static bool IsOneOf(string value, params string[] candidates)
    {
      return Array.IndexOf(candidates, value) >= 0;
    }

    /// <summary>
    /// Returns the attribute as text. When the lookup fails, the null result makes the overload
    /// below throw inside its own catch, so the answer is an empty string, not an exception.
    /// </summary>
    public static string GetPropertyValue(string objDn, string attribute)
    {
      string result = string.Empty;
      var searchResult = GetSearchResultFromDn(objDn);
      result = GetPropertyValue(searchResult, attribute).ToString();
      return result;
    }

    /// <summary>
    /// Converts the attribute to a display value, chosen by comparing the lowercased name with
    /// StringTable entries. When the attribute is absent, or any conversion throws, the result is
    /// an empty string. Otherwise it is a string, except in the last branch, where the raw first
    /// value is returned.
    /// </summary>
    public static object GetPropertyValue(SearchResult searchResult, string attribute)
    {
      object result = string.Empty;
      try
      {
        if (searchResult.Properties.Contains(attribute))
        {
          List<string> x = null;
          int cnt;
          int i;
          TimeSpan t;
          double abc;
          DateTime lastLogon;
          // Matching is done on the lowercased name, so a table entry compared with == matches
          // only if it is itself lowercase.
          string lowerAttribute = attribute.ToLower();
          if (lowerAttribute == "")
          {
            result = string.Empty;
          }
          else if (IsOneOf(lowerAttribute, StringTable.Get(2578), StringTable.Get(2594), StringTable.Get(2614), StringTable.Get(2644)))
          {
            // Multi-valued attributes: all values are joined in stored order with ", ", so values
            // "A" and "B" give "A, B".
            x = new List<string>();
            cnt = searchResult.Properties[attribute].Count;
            for (i = 0; i < cnt; i++)
            {
              x.Add(searchResult.Properties[attribute][i].ToString());
            }
            result = string.Join<string>(", ", x.ToArray());
          }
          else if (lowerAttribute == StringTable.Get(2682))
          {
            // The first value must be a byte array holding a GUID. Otherwise the Guid constructor
            // throws, and the catch leaves an empty result.
            result = new Guid(searchResult.Properties[attribute][0] as byte[]).ToString();
          }
          else if (lowerAttribute == StringTable.Get(2706))
          {
            // Reads a binary SID from offset 0 and returns its string form.
            result = new SecurityIdentifier(searchResult.Properties[attribute][0] as byte[], 0).ToString();
          }
          else if (IsOneOf(lowerAttribute, StringTable.Get(2728), StringTable.Get(2778), StringTable.Get(2828), StringTable.Get(2890), StringTable.Get(2934), StringTable.Get(2968), StringTable.Get(3020), StringTable.Get(3042)))
          {
            // These attributes are read as interval ticks, which can be negative.
            t = TimeSpan.FromTicks((long)searchResult.Properties[attribute][0]);
            // -2^63 is exactly long.MinValue as a double, so that one value gets fixed text
            // instead of a number.
            abc = Math.Pow(-2, 63);
            if (t.Ticks == abc)
            {
              result = StringTable.Get(3206);
            }
            else if (attribute.Equals(StringTable.Get(3212), StringComparison.InvariantCultureIgnoreCase) || attribute.Equals(StringTable.Get(3262), StringComparison.InvariantCultureIgnoreCase) || attribute.Equals(StringTable.Get(3284), StringComparison.InvariantCultureIgnoreCase) || attribute.Equals(StringTable.Get(3334), StringComparison.InvariantCultureIgnoreCase))
            {
              // Attributes named in this list are shown as absolute days. For example
              // -864000000000 ticks is -1 day and gives "1".
              double d = t.Days < 0 ? -t.TotalDays : t.TotalDays;
              result = d.ToString();
            }
            else
            {
              // All other intervals are shown as absolute minutes. For example -18000000000 ticks
              // is 1800 seconds and gives "30".
              result = (t.TotalMinutes < 0 ? -t.TotalMinutes : t.TotalMinutes).ToString();
            }
          }
          else if (IsOneOf(lowerAttribute, StringTable.Get(3064), StringTable.Get(3088), StringTable.Get(3110), StringTable.Get(3134), StringTable.Get(3168)))
          {
            // File-time values are turned into local time. A date of 1601-01-01, the file-time
            // epoch, gets fixed text. Other dates use the invariant culture, which the parsers in
            // this class expect.
            lastLogon = DateTime.FromFileTime((long)searchResult.Properties[attribute][0]);
            result = lastLogon.Date == new DateTime(1601, 1, 1) ? StringTable.Get(3356) : lastLogon.ToString(CultureInfo.InvariantCulture);
          }
          else
          {
            // Any other attribute returns the first value as stored, and callers call ToString on
            // it.
            result = searchResult.Properties[attribute][0];
          }
        }
      }
      catch
      {
      }
      return result;
    }

    #endregion

    #region LOG-IN RELATED
    /// <summary>
    /// Inactivity report run against each controller in a list. args is object[]: [0] start date,
    /// [1] end date, [2] List&lt;string&gt; of DC names. Each controller fills its own table, and
    /// the tables are merged into one. With at most one controller answering, the rows go out
    /// unchanged. Otherwise each object's latest date across the controllers is chosen. A filter is
    /// built only for Inactive_Account, and other filter types leave it empty.
    /// </summary>
    public static void ExecuteAccurateLogonReport(ObjectType objType, AvailableFilters filterType, string scope, object args, ScopeManagement scopeMgmt, GeneralLib.ProgressDelegate progress, AddRecordDelegate update, ref bool state)
    {
      string filter = string.Empty;
      object[] congregatedFilter = (object[])args;
      DateTime converted = (DateTime)congregatedFilter[0];
      // Only the start date goes into the filter, as a file time.
      long convertedFileTime = converted.ToFileTime();
      DateTime converted2 = (DateTime)congregatedFilter[1];
      converted2.ToFileTime();
      // The list is read with "as", so anything else gives null, and the foreach below then throws
      // into the outer catch, which rethrows it.
      List<string> dcNames = congregatedFilter[2] as List<string>;
      // The same keys serve as table columns and as the attributes the searcher loads.
      List<string> columns = GetColumnLoadedDataTableForFilter(objType, filterType).Keys.ToList();

      if (filterType == AvailableFilters.Inactive_Account)
      {
        filter = string.Format(StringTable.Get(3370), objType.ToString(), convertedFileTime, GetFileTimeSearchString(filterType));
      }

      int cntDomain = 0;
      DataTable dt_final = new DataTable();
      // Iterate domain-controllers
      try
      {
        foreach (string dc in dcNames)
        {
          try
          {
            DataTable dt = new DataTable();
            foreach (string col in columns)
            {
              dt.Columns.Add(col);
            }
            // Adds one extra column named after this controller. Each controller adds a
            // differently named column, so after merging every controller has its own column side
            // by side.
            dt.Columns.Add(dc);
            // With DistinguishedName as the key, Merge puts the rows for the same object from
            // different controllers into one row.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["DistinguishedName"] };

            progress(string.Format(CultureInfo.InvariantCulture, StringTable.Get(3538), dc, Environment.NewLine));

            string scopeDirEntry = string.Format(CultureInfo.InvariantCulture, @"LDAP://{0}/{1}", dc, scope);
            DirectoryEntry dirEntry = scopeMgmt == null ? new DirectoryEntry(scopeDirEntry) : new DirectoryEntry(scopeDirEntry, scopeMgmt.Username, scopeMgmt.Password);
            using (DirectorySearcher dsSearch = new DirectorySearcher(dirEntry, filter, columns.ToArray<string>()))
            {
              dsSearch.PageSize = 1000;
              // The state flag is checked per result. Setting it stops this controller's loop, and
              // each later controller still runs its search but stops at its first result.
              foreach (SearchResult obj in dsSearch.FindAll())
              {
                if (state)
                {
                  break;
                }

                progress(string.Format(CultureInfo.InvariantCulture, StringTable.Get(3640), dc, Environment.NewLine, obj.Path));

                List<object> vals = new List<object>();
                foreach (string col in columns)
                {
                  object val = ADReportUtilNew.GetPropertyValue(obj, col);
                  // Empty values become a placeholder, so later an empty controller cell can only
                  // mean that the controller returned no row for the object.
                  if (val != null && string.IsNullOrEmpty(val.ToString()))
                  {
                    val = StringTable.Get(3710);
                  }
                  // This column holds days since the last logon, counted on dates. For example, a
                  // logon on any time of the day before gives "1", and the file-time epoch gives
                  // fixed text.
                  if (col == StringTable.Get(3728))
                  {
                    DateTime lastLogon = DateTime.MinValue;
                    if (obj.Properties.Contains(StringTable.Get(3756)))
                    {
                      lastLogon = DateTime.FromFileTime((long)obj.Properties[StringTable.Get(3778)][0]);
                    }
                    string strLastLogon = lastLogon.Date != new DateTime(1601, 1, 1) ? (DateTime.Now.Date - lastLogon.Date).TotalDays.ToString(CultureInfo.InvariantCulture) : StringTable.Get(3800);
                    val = strLastLogon;
                  }
                  vals.Add(val);
                }

                // The controller's value is read last because its column was added after the
                // report columns, so the row array lines up with the table's column order.
                var obj_Date = ADReportUtilNew.GetPropertyValue(obj, StringTable.Get(3834));
                if (obj_Date != null && string.IsNullOrEmpty(obj_Date.ToString()))
                {
                  obj_Date = StringTable.Get(3856);
                }
                vals.Add(obj_Date);
                dt.Rows.Add(vals.ToArray());
              }
            }
            dirEntry.Dispose();

            // Merge matches rows by the primary key, adding new objects as rows and filling in
            // this controller's column on existing ones.
            dt_final.Merge(dt);

            // Counts controllers whose search finished. A controller that throws is skipped by the
            // empty catch and adds no column.
            cntDomain++;
          }
          catch (Exception)
          {
          }
        }

        // FinalTable for all domain controllers
        if (cntDomain <= 1)
        {
          // With one or no answering controller, each merged row is sent as text with the total
          // row count, and progress shows its position, for example 3 of 10.
          var row = new List<string>();
          int i = 1;
          foreach (DataRow dr in dt_final.Rows)
          {
            row = new List<string>();

            foreach (var item in dr.ItemArray)
            {
              row.Add(item.ToString());
            }

            progress(string.Format(CultureInfo.InvariantCulture, StringTable.Get(3874), new object[] { dr[StringTable.Get(3968)].ToString(), Environment.NewLine, i, dt_final.Rows.Count }));
            update(row, dt_final.Rows.Count);
            i++;
          }
        }
        else
        {
          // With several controllers, each object gets the latest parseable date found among the
          // answering controllers' columns.
          foreach (DataRow dr in dt_final.Rows)
          {
            List<DateTime> dates = new List<DateTime>();
            bool blankFound = false;

            progress(string.Format(CultureInfo.InvariantCulture, StringTable.Get(4006), dr[StringTable.Get(4036)].ToString()));

            // A controller that did not answer has no column, and is left out.
            foreach (string dcName in dcNames.Where(dt_final.Columns.Contains))
            {
              DateTime llDate;
              // After Merge, a missing value is DBNull, not null, so the ?? fallback does not
              // apply: DBNull prints as an empty string, fails to parse and is skipped.
              if (DateTime.TryParse((dr[dcName] ?? StringTable.Get(4074)).ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out llDate))
              {
                dates.Add(llDate);
              }

              // An empty cell means a controller never returned the object. Once one is found the
              // row is not reported. For example, an object seen by the first controller but not
              // the second is dropped.
              if (!blankFound)
              {
                blankFound = string.IsNullOrEmpty((dr[dcName] ?? "").ToString()) ? true : false;
              }
            }

            bool addRow = false;
            if (!blankFound)
            {
              // The column is filled with the latest date, or with fixed text when no controller's
              // value parsed.
              dr[StringTable.Get(4092)] = dates.Count > 0 ? dates.Max().ToString() : StringTable.Get(4114);
              // dates.Max() throws when no controller had a parseable date and the stored value is
              // not the fixed text. The error then ends the report.
              dr[StringTable.Get(4128)] = dr[StringTable.Get(4156)].ToString().Equals(StringTable.Get(4178)) ? StringTable.Get(4192) : ((DateTime.Now.Date - dates.Max().Date).TotalDays.ToString());
              addRow = true;
            }

            if (addRow)
            {
              var row = new List<string>();
              foreach (var item in dr.ItemArray)
              {
                row.Add(item.ToString());
              }
              
              progress(string.Format(CultureInfo.InvariantCulture, StringTable.Get(4226), dr[StringTable.Get(4252)].ToString()));
              // Rows here are sent with -1 as the total, not the row count the single-controller
              // branch passes.
              update(row, -1);
            }
          }
        }
      }
      catch (Exception)
      {
        // The caller reports the error rather than a report cut short.
        throw;
      }
    }

    /// <summary>
    /// Builds the LDAP filter for the report type from args, whose shape depends on that type.
    /// Cases that break fall through to one SearchAndDisplayRootDse call at the end. The inactivity
    /// cases and the deletion walk return early after sending their own rows.
    /// </summary>
    public static void ExecuteReport(ObjectType objType, AvailableFilters filterType, string scope, ScopeManagement scopeMgmt, object args, GeneralLib.ProgressDelegate progress, AddRecordDelegate update, ref bool state, bool doNotIncludechlidcont)
    {
      string filter = string.Empty;
      switch (filterType)
      {
        case AvailableFilters.Enabled_Account:
        case AvailableFilters.Disabled_Account:
          // Enabled and disabled reports share this filter, which does not test account state. It
          // leaves out critical system objects and one SystemFlags value.
          filter = string.Format(CultureInfo.InvariantCulture, @"(&(objectCategory={0})(&(!(isCriticalSystemObject=TRUE))(&(!(SystemFlags=-1946157056)))))", objType.ToString());
          break;
        case AvailableFilters.Adm_Sdholder_Obj:
          filter = StringTable.Get(4466);
          break;
        case AvailableFilters.Deleted_Accounts:
          // Deleted objects of the class, leaving out critical system objects and the listed
          // account names. SearchAndDisplayRootDse turns on tombstone search for this type, so
          // deleted objects are returned.
          filter = string.Format(CultureInfo.InvariantCulture, @"(&(isDeleted=TRUE)(objectClass={0})(!(IsCriticalSystemObject=*))(!(samAccountname=krbtgt))(!(samAccountname=DiR_replAccount))(!(samAccountname=psPrecision_Srv))(!(samAccountname=psPr_md_svs)))", objType.ToString(), (ObjectType.User == objType) ? StringTable.Get(4742) : "");
          break;
        case AvailableFilters.Users_Without_ExpiryDate:
          // Underscores in the enum name become hyphens for the class value, so a name "A_B" is
          // sent as "A-B".
          filter = string.Format(StringTable.Get(4796), objType.ToString().Replace('_', '-'), (ObjectType.User == objType) ? StringTable.Get(4878) : "");
          break;
        // args can be null, false, a day count, or object[] {bool all, DateTime to}. Each shape
        // picks its own table template, filled with the current time as a file time.
        case AvailableFilters.Users_WithExpiryDate:
          {
            if (args == null)
            {
              filter = string.Format(StringTable.Get(5720), DateTime.Now.ToFileTime());
            }
            else if (args.Equals(false))
            {
              filter = string.Format(StringTable.Get(5544), DateTime.Now.ToFileTime());
            }
            else if (args is int)
            {
              // A day count sets a window ending now. For example 30 gives "from" as 30 days ago,
              // and the template gets now first and "from" second.
              long fileTimeFrom = DateTime.Now.AddDays(-(int)args).ToFileTime();
              long fileTimeNow = DateTime.Now.ToFileTime();
              filter = string.Format(StringTable.Get(5326), fileTimeNow, fileTimeFrom);
            }
            else
            {
              object[] expiryArgs = (object[])args;
              if ((bool)expiryArgs[0])
              {
                filter = string.Format(StringTable.Get(4932), DateTime.Now.ToFileTime());
              }
              else
              {
                long fileTimeTo = ((DateTime)expiryArgs[1]).ToFileTime();
                filter = string.Format(StringTable.Get(5108), DateTime.Now.ToFileTime(), fileTimeTo);
              }
            }
            break;
          }
        // args false leaves the filter empty, so the final search returns no rows. args must not
        // be null here, because Equals is called on it.
        case AvailableFilters.Recent_Changes:
          {
            if (!args.Equals(false))
            {
              if (args is int)
              {
                // The day count is added to today without negation, so a past window needs a
                // negative number. For example -7 gives midnight seven days ago up to now.
                DateTime changedFrom = DateTime.Now.Date.AddDays((int)args);
                DateTime changedTo = DateTime.Now;
                filter = string.Format(StringTable.Get(6070), objType.ToString(), changedTo.ToFileTime(), changedFrom.ToFileTime());
              }
              else
              {
                // The array form reads [1] as the start and [2] as the end, and [0] is not read
                // here.
                object[] changeArgs = (object[])args;
                DateTime changedTo = (DateTime)changeArgs[2];
                DateTime changedFrom = (DateTime)changeArgs[1];
                filter = string.Format(StringTable.Get(5896), objType.ToString(), changedFrom.ToFileTime(), changedTo.ToFileTime());
              }
            }
            break;
          }
        case AvailableFilters.Users_With_Protected_SIDs:
        case AvailableFilters.Users_With_Protected_SIDs_History:
          {
            // args is object[] {List<string> groups, DateTime from, DateTime to}. Each group adds
            // one clause between a fixed prefix and suffix, and an empty list adds no group clause
            // at all.
            object[] objArrGroups = (object[])args;
            string strGroupsFilter = string.Empty;
            List<string> lstGroups = (List<string>)objArrGroups[0];
            if (lstGroups.Count > 0)
            {
              strGroupsFilter = StringTable.Get(6244);
              foreach (string strGroup in lstGroups)
              {
                strGroupsFilter += string.Format(StringTable.Get(6252), strGroup);
              }
              strGroupsFilter += StringTable.Get(6298);
            }
            string strDateRangeFilter = string.Empty;
            // The date range is added only when both dates are set, meaning not DateTime.MinValue.
            // Each date is formatted by GetDateTimeString.
            if ((DateTime)objArrGroups[1] != DateTime.MinValue && (DateTime)objArrGroups[2] != DateTime.MinValue)
            {
              string strFilterFrom = GetDateTimeString((DateTime)objArrGroups[1]);
              string strFilterTo = GetDateTimeString((DateTime)objArrGroups[2]);
              strDateRangeFilter = string.Format(StringTable.Get(6304), strFilterFrom, strFilterTo, StringTable.Get(6348));
            }
            filter = string.Format(StringTable.Get(6374), objType.ToString(), strGroupsFilter, strDateRangeFilter);
            break;
          }
        // A day count gives a window from that many days ago to tomorrow, so 90 means now minus 90
        // days up to now plus 1 day. For a date range, the array holds the two dates. For
        // Inactive_Account given an array, both file times stay long.MinValue.
        case AvailableFilters.Inactive_Account:
        case AvailableFilters.Inactivity_AccountDate_Range:
          {
            long fileTimeFrom = long.MinValue;
            long fileTimeTo = long.MinValue;
            object[] objArrDates = new object[0];
            if (args is int)
            {
              fileTimeFrom = DateTime.Now.AddDays(-(int)args).ToFileTime();
              fileTimeTo = DateTime.Now.AddDays(1).ToFileTime();
            }
            else
            {
              objArrDates = (object[])args;
              if (filterType != AvailableFilters.Inactive_Account)
              {
                fileTimeFrom = ((DateTime)objArrDates[0]).ToFileTime();
                fileTimeTo = ((DateTime)objArrDates[1]).ToFileTime();
              }
            }
            //Download all
            if (objArrDates.Length == 2 && filterType == AvailableFilters.Inactive_Account)
            {
              // Inactive_Account with a two-element array means [0] is a day count and [1] the
              // controller list. It is repacked as {start, today, list} for
              // ExecuteAccurateLogonReport, and the method returns.
              objArrDates = (object[])args;
              DateTime conDate1 = DateTime.Now.AddDays(-(int)objArrDates[0]);
              DateTime conDate2 = DateTime.Now.Date;
              object[] obj = { conDate1, conDate2, objArrDates[1] };
              ADReportUtilNew.ExecuteAccurateLogonReport(objType, filterType, scope, obj, scopeMgmt, progress, update, ref state);
              return;
            }

            // Two searches run with two templates, both built from the same window and attribute
            // name, and each sends its own rows through update.
            filter = string.Format(StringTable.Get(6462), objType.ToString(), fileTimeFrom, fileTimeTo, GetFileTimeSearchString(filterType));
            ADReportUtilNew.SearchAndDisplayRootDse(scope, filter, scopeMgmt, objType, filterType, progress, update, ref state, doNotIncludechlidcont);
            filter = string.Format(StringTable.Get(6566), objType.ToString(), fileTimeFrom, fileTimeTo, GetFileTimeSearchString(filterType));
            ADReportUtilNew.SearchAndDisplayRootDse(scope, filter, scopeMgmt, objType, filterType, progress, update, ref state, doNotIncludechlidcont);
            return;
          }
        // Deletion reports. A day count gives the last N days up to now for the first type, and
        // now up to today plus N for the second. object[] {bool all, from, to} either gives
        // explicit dates or selects all. args false leaves both dates at MinValue.
        case AvailableFilters.AccidentalObjectDeletion:
        case AvailableFilters.AccidentalObjectDeletion2:
          {
            DateTime ConvertedDate1 = DateTime.MinValue;
            DateTime ConvertedDate2 = DateTime.MinValue;
            bool selectALL = false;
            if (args is int)
            {
              if (filterType == AvailableFilters.AccidentalObjectDeletion)
              {
                ConvertedDate1 = DateTime.Now.Date.AddDays(-(int)args);
                ConvertedDate2 = DateTime.Now;
              }
              else
              {
                ConvertedDate2 = DateTime.Now.Date.AddDays((int)args);
                ConvertedDate1 = DateTime.Now;
              }
            }
            else if (!args.Equals(false))
            {
              object[] agregatedValue = (object[])args;
              if (!(bool)agregatedValue[0])
              {
                ConvertedDate1 = (DateTime)agregatedValue[1];
                ConvertedDate2 = (DateTime)agregatedValue[2];
              }
              else
              {
                selectALL = true;
                ConvertedDate1 = DateTime.Now;
                ConvertedDate2 = DateTime.Now;
              }
            }
            DirectoryEntry dseRoot = scopeMgmt == null ? new DirectoryEntry("LDAP://RootDSE") : new DirectoryEntry(string.Format(CultureInfo.InvariantCulture, @"LDAP://{0}/RootDSE", scopeMgmt.ConnectedDC), scopeMgmt.Username, scopeMgmt.Password);
            // Reads an integer attribute from RootDSE. If the attribute is missing or not a
            // number, the exception leaves this method, because this branch has no catch.
            int minor = int.Parse(dseRoot.Properties[StringTable.Get(6742)][0].ToString());
            bool searchCur = false;
            DirectoryEntry configEntry = scopeMgmt == null ? Domain.GetCurrentDomain().GetDirectoryEntry() : new DirectoryEntry(string.Format(CultureInfo.InvariantCulture, @"LDAP://{0}/{1}", scopeMgmt.ConnectedDC, GeneralLib.ADUtil.LDAPUtil.ParseDomainDnFromDN(scopeMgmt.Scope)), scopeMgmt.Username, scopeMgmt.Password);
            DirectoryEntry searchEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(CultureInfo.InvariantCulture, @"LDAP://{0}", scope)) : new DirectoryEntry(string.Format(CultureInfo.InvariantCulture, @"LDAP://{0}/{1}", scopeMgmt.ConnectedDC, scope), scopeMgmt.Username, scopeMgmt.Password);
            if (minor > 2)
            {
              using (DirectorySearcher ds = new DirectorySearcher(configEntry, StringTable.Get(6892)))
              {
                foreach (SearchResult result in ds.FindAll())
                {
                  searchCur = false;
                  break;
                }
              }
            }
            // Reads one object under configEntry at base scope. When it holds the attribute,
            // tombstoneLifetimeDays is replaced for this and every later call.
            DirectorySearcher dssTS = new DirectorySearcher(configEntry, StringTable.Get(6962), null, SearchScope.Base);
            SearchResult objResST = dssTS.FindOne();
            if (objResST.Properties.Contains(StringTable.Get(6996)))
            {
              // The stored value is treated as ticks and converted to days. For example
              // 36288000000000 ticks gives 42.
              tombstoneLifetimeDays = TimeSpan.FromTicks((long)objResST.Properties[StringTable.Get(7018)][0]).TotalDays;
            }
            if (searchCur)
            {
              long RangeFromFileTime2 = long.MinValue;
              long RangeToFileTime2 = long.MinValue;
              if (filterType == AvailableFilters.AccidentalObjectDeletion2)
              {
                ConvertedDate1 = ConvertedDate1.AddDays(tombstoneLifetimeDays);
                RangeFromFileTime2 = ConvertedDate1.ToFileTime();

                ConvertedDate2 = ConvertedDate2.AddDays(tombstoneLifetimeDays);
                RangeToFileTime2 = ConvertedDate2.ToFileTime();
                filter = string.Format(StringTable.Get(7040), RangeFromFileTime2, RangeToFileTime2);
              }
              else if (selectALL)
              {
                ConvertedDate2 = DateTime.Now;
                ConvertedDate2 = ConvertedDate2.AddDays(tombstoneLifetimeDays);
                RangeFromFileTime2 = ConvertedDate2.ToFileTime();
                filter = string.Format(StringTable.Get(7358), RangeFromFileTime2);
              }
              else
              {
                ConvertedDate1 = ConvertedDate1.AddDays(tombstoneLifetimeDays);
                RangeFromFileTime2 = ConvertedDate1.ToFileTime();
                ConvertedDate2 = ConvertedDate2.AddDays(tombstoneLifetimeDays);
                RangeToFileTime2 = ConvertedDate2.ToFileTime();
                filter = string.Format(StringTable.Get(7674), RangeFromFileTime2, RangeToFileTime2);
              }
            }
            else
            {
              // Walks the matching objects directly and builds each row itself, paging 10000
              // results at a time.
              List<string> columns = GetColumnLoadedDataTableForFilter(objType, filterType).Keys.ToList();
              using (DirectorySearcher dsSearch = new DirectorySearcher(searchEntry, string.Format(StringTable.Get(7992), 65536), columns.ToArray<string>()))
              {
                dsSearch.PageSize = 10000;
                List<string> vals = new List<string>();
                foreach (SearchResult obj in dsSearch.FindAll())
                {
                  if (state)
                  {
                    break;
                  }

                  progress(string.Format(CultureInfo.InvariantCulture, StringTable.Get(8220), obj.Path));

                  // Binds to each result and reloads one attribute. Its first value is the key for
                  // a lookup under configEntry, which supplies a per-object lifetime and a name.
                  // If anything fails, the global lifetime and the fixed text remain.
                  DirectoryEntry objParent = obj.GetDirectoryEntry();
                  objParent.RefreshCache(new string[] { StringTable.Get(8252) });

                  double tomStone = tombstoneLifetimeDays;
                  string cn = StringTable.Get(8290);
                  try
                  {
                    string dObj = objParent.Properties[StringTable.Get(8336)][0].ToString();
                    using (DirectorySearcher dsParentSearch = new DirectorySearcher(configEntry, string.Format(StringTable.Get(8374), dObj)))
                    {
                      SearchResult objRT = dsParentSearch.FindOne();
                      if (objResST != null)
                      {
                        // When the lookup finds nothing, objRT is null, the read throws, and the
                        // catch keeps the defaults.
                        tomStone = TimeSpan.FromTicks((long)objRT.Properties[StringTable.Get(8420)][0]).TotalDays;
                        cn = objRT.Properties[StringTable.Get(8470)][0].ToString();
                      }
                    }
                  }
                  catch
                  {
                    // no code here
                  }
                  try
                  {
                    // Objects whose value is empty or equals the fixed placeholder are skipped.
                    string strWhenDeleted = GetPropertyValue(obj, StringTable.Get(8482)).ToString();
                    if (!string.Equals(StringTable.Get(8506), strWhenDeleted) && !string.IsNullOrEmpty(strWhenDeleted))
                    {
                      // Parsed with the invariant culture to match GetPropertyValue's output. A
                      // parse failure lands in the catch and the object is left out.
                      DateTime converted = DateTime.Parse(strWhenDeleted, CultureInfo.InvariantCulture);
                      // The date shown is whenDeleted plus the lifetime, the day the object is
                      // purged, and it is then compared with now. For example, with a deletion on
                      // the 50th day and a lifetime of 42, the result is day 92.
                      DateTime convertedF = converted.AddDays(tomStone);
                      progress(string.Format(CultureInfo.InvariantCulture, StringTable.Get(8520), obj.Path));
                      // && binds tighter than ||. The first type keeps objects whose purge date
                      // has passed. The second keeps objects whose purge date is still ahead but
                      // before ConvertedDate2, so with a count of 30 an object purged in 10 days
                      // is kept and one purged in 40 days is not.
                      if (convertedF < DateTime.Now && AvailableFilters.AccidentalObjectDeletion == filterType || convertedF > DateTime.Now && ConvertedDate2 > convertedF && AvailableFilters.AccidentalObjectDeletion2 == filterType)
                      {
                        List<string> row = new List<string>();
                        foreach (string col in columns)
                        {
                          string val = string.Empty;
                          if (col == StringTable.Get(8556))
                          {
                            // This column shows the global lifetime negated, for example "-42",
                            // not the per-object value used for the date.
                            val = (-tombstoneLifetimeDays).ToString();
                          }
                          else if (col == StringTable.Get(8578))
                          {
                            val = convertedF.ToString();
                          }
                          else if (col == StringTable.Get(8610))
                          {
                            // Days left until purge. For example a purge date five days ahead
                            // gives about 5, and the value turns negative once the date has
                            // passed.
                            val = (convertedF - DateTime.Now).TotalDays.ToString();
                          }
                          else if (col == StringTable.Get(8642))
                          {
                            val = cn;
                          }
                          else
                          {
                            val = ADReportUtilNew.GetPropertyValue(obj, col).ToString();
                          }
                          row.Add(val);
                        }
                        progress(string.Format(CultureInfo.InvariantCulture, StringTable.Get(8664), obj.Path));
                        // Each row is sent with 2 as the count argument.
                        update(row, 2);
                      }
                    }
                  }
                  catch
                  {
                    // no code can handle
                  }
                }
              }
              // Ends here, because the rows have already been sent and the filter is still empty.
              return;
            }
            break;
          }
      }

      // Cases that break arrive here. An empty filter sends no rows, because
      // SearchAndDisplayRootDse skips the search.
      ADReportUtilNew.SearchAndDisplayRootDse(scope, filter, scopeMgmt, objType, filterType, progress, update, ref state, doNotIncludechlidcont);
    }

    /// <summary>
    /// Get Columns for filters
    /// </summary>
    /// <param name="objType">Object type</param>
    /// <param name="filter">Filter type</param>
    /// <returns>Overriden columns</returns>
    public static Dictionary<string, string> GetColumnLoadedDataTableForFilter(ObjectType objType, AvailableFilters filter)
    {
      // Loads the column settings for the object type and current scope. Callers use the returned
      // keys as both the attributes to load and the row's column order.
      ReportColumnSettings rc = ReportColumnSettings.LoadFilterColumns(objType, false, CurrentSettings._currentScope);
      Dictionary<string, string> dictCol = null;
      if (rc.AllFeatureColumns.ContainsKey(filter))
      {
        dictCol = rc.AllFeatureColumns[filter];
      }
      else
      {
        rc = ReportColumnSettings.LoadFilterColumns(objType, false, CurrentSettings._currentScope);
        dictCol = rc.AllFeatureColumns.ContainsKey(filter) ? rc.AllFeatureColumns[filter] : new Dictionary<string, string>();
      }
      // The required columns are added only when missing, so an existing entry keeps its value.
      // Additions go into the dictionary held by the loaded settings.
      if (!dictCol.ContainsKey(StringTable.Get(8694)))
      {
        dictCol[StringTable.Get(8732)] = StringTable.Get(8770);
      }
      if (!dictCol.ContainsKey(StringTable.Get(8792)))
      {
        dictCol[StringTable.Get(8824)] = StringTable.Get(8856);
      }

      // Each report type adds its own extra columns. The two property-based reports also add a
      // column that depends on whether the type is a group or a user.
      if (filter == AvailableFilters.Users_Without_ExpiryDate || filter == AvailableFilters.Users_With_Protected_SIDs)
      {
        if (!dictCol.ContainsKey(StringTable.Get(8924)))
        {
          dictCol[StringTable.Get(8958)] = StringTable.Get(8992);
        }

        if (!dictCol.ContainsKey(StringTable.Get(9020)))
        {
          dictCol[StringTable.Get(9044)] = StringTable.Get(9068);
        }

        if (objType == ObjectType.Group || objType == ObjectType.User)
        {
          if (!dictCol.ContainsKey(StringTable.Get(9094)))
          {
            dictCol[StringTable.Get(9126)] = StringTable.Get(9158);
          }
        }
        else
        {
          if (!dictCol.ContainsKey(StringTable.Get(9182)))
          {
            dictCol[StringTable.Get(9194)] = StringTable.Get(9206);
          }
        }
      }
      else if (filter == AvailableFilters.Inactive_Account)
      {
        if (!dictCol.ContainsKey(StringTable.Get(9218)))
        {
          dictCol[StringTable.Get(9240)] = StringTable.Get(9262);
        }

        if (!dictCol.ContainsKey(StringTable.Get(9300)))
        {
          dictCol[StringTable.Get(9328)] = StringTable.Get(9356);
        }
      }
      else if (filter == AvailableFilters.AccidentalObjectDeletion)
      {
        if (!dictCol.ContainsKey(StringTable.Get(9400)))
        {
          dictCol[StringTable.Get(9424)] = StringTable.Get(9448);
        }

        if (!dictCol.ContainsKey(StringTable.Get(9486)))
        {
          dictCol[StringTable.Get(9508)] = StringTable.Get(9530);
        }

        if (!dictCol.ContainsKey(StringTable.Get(9574)))
        {
          dictCol[StringTable.Get(9606)] = StringTable.Get(9638);
        }

        if (!dictCol.ContainsKey(StringTable.Get(9662)))
        {
          dictCol[StringTable.Get(9684)] = StringTable.Get(9706);
        }
      }
      else if (filter == AvailableFilters.AccidentalObjectDeletion2)
      {
        if (!dictCol.ContainsKey(StringTable.Get(9740)))
        {
          dictCol[StringTable.Get(9764)] = StringTable.Get(9788);
        }

        if (!dictCol.ContainsKey(StringTable.Get(9826)))
        {
          dictCol[StringTable.Get(9848)] = StringTable.Get(9870);
        }

        if (!dictCol.ContainsKey(StringTable.Get(9914)))
        {
          dictCol[StringTable.Get(9946)] = StringTable.Get(9978);
        }

        if (!dictCol.ContainsKey(StringTable.Get(10002)))
        {
          dictCol[StringTable.Get(10034)] = StringTable.Get(10066);
        }

        if (!dictCol.ContainsKey(StringTable.Get(10108)))
        {
          dictCol[StringTable.Get(10130)] = StringTable.Get(10152);
        }
      }
      else if (filter == AvailableFilters.Recent_Changes)
      {
        if (!dictCol.ContainsKey(StringTable.Get(10186)))
        {
          dictCol[StringTable.Get(10226)] = StringTable.Get(10266);
        }
      }
      return dictCol; // usercolumns
    }

    /// <summary>
    /// Runs one search under scope, through the connected DC when scope settings exist. It sends
    /// one text row per result, with the total count. An empty filter skips the search and sends
    /// nothing.
    /// </summary>
    static private void SearchAndDisplayRootDse(string scope, string filter, ScopeManagement scopeMgmt, ObjectType objType, AvailableFilters filterType, GeneralLib.ProgressDelegate progress, AddRecordDelegate update, ref bool state, bool doNotIncludechlidcont)
    {
      var columnsFinal = GetColumnLoadedDataTableForFilter(objType, filterType).Keys.ToList();
      DirectoryEntry dirEntry = scopeMgmt == null ? new DirectoryEntry(@"LDAP://" + scope) : new DirectoryEntry(@"LDAP://" + scopeMgmt.ConnectedDC + @"/" + scope, scopeMgmt.Username, scopeMgmt.Password);
      if (!string.IsNullOrEmpty(filter))
      {
        using (DirectorySearcher dsSearch = new DirectorySearcher(dirEntry, filter, columnsFinal.ToArray<string>()))
        {
          // Deleted objects are included only for these report types.
          dsSearch.Tombstone = filterType == AvailableFilters.Deleted_Accounts || filterType == AvailableFilters.Users_Without_ExpiryDate || filterType == AvailableFilters.Users_With_Protected_SIDs || filterType == AvailableFilters.Users_With_Protected_SIDs_History;
          // Paging lets the search return more results than the server's per-request limit.
          dsSearch.PageSize = 10000;
          SearchResultCollection results1 = null;
          // When the flag is set, only direct children of the scope are searched. Otherwise the
          // whole subtree is searched.
          if (doNotIncludechlidcont)
          {
            dsSearch.SearchScope = SearchScope.OneLevel;
            results1 = dsSearch.FindAll();
          }
          else
          {
            dsSearch.SearchScope = SearchScope.Subtree;
            results1 = dsSearch.FindAll();
          }
          // Reading Count retrieves the whole paged result before any row is sent, so progress can
          // show totals from the start.
          int totalRowCount = results1.Count;
          int cnt = 1;
          
          progress.Invoke(string.Format(CultureInfo.InvariantCulture, StringTable.Get(10364), totalRowCount));

          foreach (SearchResult result in results1)
          {
            // On a stop request, progress reports how far the loop got, for example 40 of 100, and
            // no more rows are sent.
            if (state)
            {
              progress.Invoke(string.Format(CultureInfo.InvariantCulture, StringTable.Get(10404), cnt, totalRowCount));
              break;
            }

            progress.Invoke(string.Format(CultureInfo.InvariantCulture, StringTable.Get(10486), new object[] { result.Path, Environment.NewLine, cnt, totalRowCount }));

            List<string> row = new List<string>();
            foreach (string col in columnsFinal)
            {
              string val = string.Empty;
              if (col == StringTable.Get(10586))
              {
                // Days until expiry, with a fraction. For example, an expiry three days ahead
                // gives about 3.
                string expires = GetPropertyValue(result, StringTable.Get(10762)).ToString();
                // GetPropertyValue formats dates with the invariant culture. An account that never
                // expires has no date, and its cell stays empty.
                DateTime expiresOn;
                if (DateTime.TryParse(expires, CultureInfo.InvariantCulture, DateTimeStyles.None, out expiresOn))
                {
                  TimeSpan t = expiresOn - DateTime.Now;
                  val = t.TotalDays.ToString();
                }
              }
              else if (col == StringTable.Get(10626))
              {
                DateTime lastLogon = DateTime.MinValue;
                if (result.Properties.Contains(StringTable.Get(10794)))
                {
                  lastLogon = DateTime.FromFileTime((long)result.Properties[StringTable.Get(10816)][0]);
                }

                // Days since the last logon, counted on dates. A logon late yesterday gives "1",
                // and the file-time epoch or a missing value gives fixed text.
                val = lastLogon.Date != new DateTime(1601, 1, 1) ? (DateTime.Now.Date - lastLogon.Date).TotalDays.ToString() : StringTable.Get(10838);
              }
              else if (col == StringTable.Get(10654))
              {
                // The global lifetime negated, for example "-42".
                val = (-tombstoneLifetimeDays).ToString();
              }
              else if (IsOneOf(col, StringTable.Get(10676), StringTable.Get(10708)))
              {
                // The purge date is the deletion date plus the global lifetime. One column gets
                // the days left and the other the date itself, and both stay empty when there is
                // no deletion value.
                string zlog = GetPropertyValue(result, StringTable.Get(10872)).ToString();
                if (!string.Equals(StringTable.Get(10896), zlog) && !string.IsNullOrEmpty(zlog))
                {
                  DateTime converted = DateTime.Parse(zlog, CultureInfo.InvariantCulture);
                  DateTime convertedF = converted.AddDays(tombstoneLifetimeDays);
                  val = col == StringTable.Get(10910) ? (convertedF - DateTime.Now).TotalDays.ToString() : convertedF.ToString();
                }
              }
              else if (col == StringTable.Get(10740))
              {
                val = StringTable.Get(10942);
              }
              else
              {
                val = ADReportUtilNew.GetPropertyValue(result, col).ToString();
              }
              row.Add(val);
            }

            update.Invoke(row, totalRowCount);
            cnt++;
            
          } // end of foreach
        }
      }
    }
    #endregion

    #region COMBINED FUNCTION
    /// <summary>
    /// Builds a compact timestamp from the year, month, day and hour, with fixed table text before
    /// any single-digit part and a table suffix at the end. Month 3 gets the padding text and month
    /// 11 does not. The parts are taken as stored, with no time-zone conversion.
    /// </summary>
    private static string GetDateTimeString(DateTime input)
    {
      string strOut = input.Year.ToString();
      int intMonth = input.Month;
      int intDay = input.Day;
      int intHour = input.Hour;
      string result = string.Empty;
      result += strOut;
      if (intMonth < 10)
      {
        result += StringTable.Get(10988);
      }
      result += intMonth.ToString();
      if (intDay < 10)
      {
        result += StringTable.Get(10994);
      }
      result += intDay.ToString();
      if (intHour < 10)
      {
        result += StringTable.Get(11000);
      }
      result += intHour.ToString();
      result += StringTable.Get(11006);

      return result.ToString();
    }

    /// <summary>
    /// Returns the attribute name used in the inactivity filters, and an empty string for every
    /// other report type.
    /// </summary>
    private static string GetFileTimeSearchString(AvailableFilters input)
    {
      string result = string.Empty;
      switch (input)
      {
        case AvailableFilters.Inactive_Account:
        case AvailableFilters.Inactivity_AccountDate_Range:
          result = "lastLogon";
          break;
      }
      return result;
    }
    #endregion

    #region ACCIDENTAL DELETE PROTECTION CHECK
    /// <summary>
    /// Returns true when any explicit rule for Everyone denies exactly Delete and DeleteTree rights,
    /// which is the rule pair used for accidental-deletion protection. Inherited rules are ignored.
    /// </summary>
    public static bool IsaccidentalDeletionEnabled(DirectoryEntry ouEntry)
    {
      // The Everyone SID is translated to an account name, so the comparison works with the
      // localized names the rules are returned under.
      SecurityIdentifier secureFilter = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

      NTAccount ntActFilter = (NTAccount)secureFilter.Translate(typeof(NTAccount));
      bool isEnabled = false;
      // Only explicit rules are read, and their identities are given as account names to compare
      // with the translated name.
      foreach (ActiveDirectoryAccessRule ar in ouEntry.ObjectSecurity.GetAccessRules(true, false, typeof(System.Security.Principal.NTAccount)))
      {
        // The rights must equal Delete|DeleteTree exactly, so a deny rule that also holds other
        // rights does not count.
        if (ar.IdentityReference.Value == ntActFilter.Value
            && ar.ActiveDirectoryRights == ((ActiveDirectoryRights.Delete | ActiveDirectoryRights.DeleteTree))
            && ar.AccessControlType == AccessControlType.Deny)
        {
          isEnabled = true;
          break;
        }
      }
      return isEnabled;
    }
    #endregion
  }
}
