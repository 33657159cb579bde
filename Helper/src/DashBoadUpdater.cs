/*
 * Gathers Active Directory object counts for a dashboard. UpdateDashBoard binds one directory
 * entry, either to the current domain or to the connected controller and scope in
 * CurrentSettings.currentScopeMgmt, and fills one DashBoardData for users and one for computers.
 * Most counts come from ObjectQueryProc building an LDAP filter and GetObjectsCount counting its
 * matches, while the inactive and password-expiry counts follow their own paths. Each finished
 * group goes to the update callback and into the DashBoardManager, and SetDashData runs only after
 * both groups and LastUpdated are set. Search failures are swallowed, so a failed count shows as
 * zero or as a partial number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using CommonLibrary;
using GeneralLib;
using GeneralLib.DesktopControls;

namespace Helper
{
	/// <summary>
	/// Holds no state of its own; the methods that bind to the directory read the connection
	/// settings from CurrentSettings.currentScopeMgmt at call time.
	/// </summary>
	public class DashBoadUpdater
	{
		/// <summary>
		/// progress receives a status text before each query, and update receives each group once
		/// it is complete, users first and then computers. Every search runs synchronously, so the
		/// caller waits until all of them finish.
		/// </summary>
		public static void UpdateDashBoard(ProgressDelegate progress, UpdateDashBoard update)
		{
			DashBoardManager dashManager = new DashBoardManager();
			using (var entry = CurrentSettings.currentScopeMgmt == null ? System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry() : new DirectoryEntry(string.Format("LDAP://{0}/{1}", CurrentSettings.currentScopeMgmt.ConnectedDC, CurrentSettings.currentScopeMgmt.Scope), CurrentSettings.currentScopeMgmt.Username, CurrentSettings.currentScopeMgmt.Password))
			{
				progress("Updating Dashboard...");
				DashBoardData dashDataUser = new DashBoardData();
				dashDataUser.Title = "Users in AD";
				dashDataUser.ObjType = ObjectType.User;
                // "All" must be set first because Active Users is derived from it below.
                dashDataUser.Values["All"] = GetObjectsCount(entry, ObjectQueryProc(ObjectType.User, AvailableFilters.None), false);
				
				progress("Updating: Locked Out Users");
				dashDataUser.Values["Locked Out"] = GetObjectsCount(entry, ObjectQueryProc(ObjectType.User, AvailableFilters.LockedOut), false);

				progress("Updating: Inactive Users");
				dashDataUser.Values["Inactive Users"] = GetInactiveUserCount(ObjectType.User, entry);

				progress("Updating: Active Users");
				// As on the home screen: the users that are neither disabled nor inactive.
				dashDataUser.Values["Active Users"] = dashDataUser.Values["All"] - GetObjectsCount(entry, "(&(objectCategory=User)(userAccountControl:1.2.840.113556.1.4.803:=2))", false) - dashDataUser.Values["Inactive Users"];

				progress("Updating: Password Expired Users");
				// Builds its own bindings rather than using entry; true asks for passwords already
				// past their age limit, not those expiring soon.
				dashDataUser.Values["Password Expired Users"] = GetPasswordExpireUserCount(true);

				progress("Updating: Deleted Objects");
				// Deleted objects are only visible with Tombstone searching, hence true. The
				// Deleted filter ignores the object type, so it matches deleted objects of any
				// class, and the computer group below runs the same query.
				dashDataUser.Values["Deleted Objects"] = GetObjectsCount(entry, ObjectQueryProc(ObjectType.User, AvailableFilters.Deleted), true);

				progress("Updating: Expiring Users");
				dashDataUser.Values["Expiring"] = GetObjectsCount(entry, ObjectQueryProc(ObjectType.User, AvailableFilters.ExpireInMonth), false);

				progress("Updating: Expired User");
				dashDataUser.Values["Expired"] = GetObjectsCount(entry, ObjectQueryProc(ObjectType.User, AvailableFilters.Expired), false);

				progress("Updating: Duplicate User");
				// Counts the AllDetail filter, which has the same form as the All query, with
				// tombstones included.
				dashDataUser.Values["Duplicate"] = GetObjectsCount(entry, ObjectQueryProc(ObjectType.User, AvailableFilters.AllDetail), true);
				update(dashDataUser);
				dashManager.dashData.Add(dashDataUser);
				progress("Updating: Computers");
				DashBoardData dashDataComputer = new DashBoardData();
				dashDataComputer.Title = "Computers in AD";
				dashDataComputer.ObjType = ObjectType.Computer;
				dashDataComputer.Values["All"] = GetObjectsCount(entry, ObjectQueryProc(ObjectType.Computer, AvailableFilters.None), false);
				
				progress("Updating: Locked Out Computers");
				// The computer group uses the key "Locked" where the user group uses "Locked Out".
				dashDataComputer.Values["Locked"] = GetObjectsCount(entry, ObjectQueryProc(ObjectType.Computer, AvailableFilters.LockedOut), false);

				progress("Updating: Inactive Computers");
				// Same inactivity logic as for users, with objectCategory=Computer.
				dashDataComputer.Values["Inactive Computers"] = GetInactiveUserCount(ObjectType.Computer, entry);

				progress("Updating: Deleted Objects");
				dashDataComputer.Values["Deleted Objects"] = GetObjectsCount(entry, ObjectQueryProc(ObjectType.Computer, AvailableFilters.Deleted), true);
				update(dashDataComputer);
				dashManager.dashData.Add(dashDataComputer);
				dashManager.LastUpdated = DateTime.Now;
				progress(string.Format("Last Updated On {0}", DateTime.Now));
                dashManager.SetDashData();
			}
		}

		/// <summary>
		/// The enum name is written straight into objectCategory, so User with None gives
		/// (&amp;(objectCategory=User)(objectclass=*)). Referral, IndexNames, Timestamp and any
		/// unlisted value return an empty string.
		/// </summary>
		private static string ObjectQueryProc(ObjectType o, AvailableFilters x)
		{
			string retQuery = string.Empty;
			switch (x)
			{
				case AvailableFilters.None:
					retQuery = string.Format("(&(objectCategory={0})(objectclass=*))", o);
					break;
				case AvailableFilters.Referral:
					break;
				case AvailableFilters.LockedOut:
                    retQuery = string.Format("(&(objectCategory={0})(objectclass=*)(lockoutTime>=1))", o.ToString());
					break;
				case AvailableFilters.IndexNames:
					break;
				case AvailableFilters.Timestamp:
					break;
				case AvailableFilters.Deleted:
					retQuery = "(&(objectclass=*)(isdeleted=TRUE))";
					break;
				case AvailableFilters.Expired:
					// accountexpires holds a FILETIME, and 0 is excluded because it means no
					// expiry. This filter always uses objectCategory=user, whatever o is.
					retQuery = string.Format("(&(objectCategory=user)(accountexpires<={0})(!accountexpires=0))", DateTime.Now.ToFileTimeUtc());
					break;
				case AvailableFilters.ExpireInMonth:
                    DateTime currentdate = DateTime.Now;
                    DateTime futureDate = currentdate.AddDays(30);
                    long futureDatefiletime = futureDate.ToFileTimeUtc();
                    long Todayfiletime = DateTime.Now.ToFileTimeUtc();
                    // The window runs from now to 30 days ahead in FILETIME. The max-long value
                    // and 0 both mean the account never expires, and the bitwise-AND rule on flag
                    // 2 leaves out disabled accounts.
                    retQuery = string.Format("(&(objectCategory={0})(accountexpires>={1})(accountexpires<={2})(!accountexpires=9223372036854775807)(!accountexpires=0)(!(userAccountControl:1.2.840.113556.1.4.803:=2)))", o.ToString(), Todayfiletime, futureDatefiletime);
					break;
				case AvailableFilters.Custom:
					// For users this adds (|(userPrincipalName=*)); for other types the OR group
					// is empty.
					retQuery = string.Format("(&(objectCategory={0})(objectclass=*)(|{1}))", o.ToString(), (ObjectType.User == o ? "(userPrincipalName=*)" : ""));
					break;
				case AvailableFilters.AllDetail:
				case AvailableFilters.Inactive:
					// AllDetail and Inactive give the same filter as None, because the conditional
					// adds nothing for either type.
					retQuery = string.Format("(&(objectCategory={0})(objectclass=*){1})", o, (ObjectType.User == o ? "" : ""));
					break;
				default:
					break;
			}

			return retQuery;
		}

		/// <summary>
		/// Counts matches by enumerating every paged result, loading only the attribute name cn to
		/// keep replies small. Any exception is swallowed and the count reached so far is returned,
		/// so a bad filter or an unreachable server gives 0.
		/// </summary>
		public static int GetObjectsCount(DirectoryEntry entry, string query, bool includeDeleted)
		{
			int count = 0;
			try
            {
                using (DirectorySearcher searcher = new DirectorySearcher(entry, query, new string[] { "cn" }))
				{
					searcher.Tombstone = includeDeleted;
					// Paging lets results beyond the server's per-query limit come back over
					// several pages.
					searcher.PageSize = 1000;
					searcher.CacheResults = false;
					searcher.PropertyNamesOnly = true;
					using (SearchResultCollection results = searcher.FindAll())
					{
						foreach (SearchResult result in results)
						{
							count++;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return count;
		}

		/// <summary>
		/// Counts users whose password is past its age limit (expired true) or reaches it within 30
		/// days (false). It uses either one pwdLastSet filter or a per-user walk that honours
		/// password settings objects; any exception ends the count at whatever was tallied.
		/// </summary>
		public static int GetPasswordExpireUserCount(bool expired)
		{
			int retCount = 0;
			try
			{
				// With no scope set, this holds the domain's DN, which the oDE path then binds
				// without a server.
				string domainName = CurrentSettings.currentScopeMgmt == null ? System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry().Properties["distinguishedName"][0].ToString() : CurrentSettings.currentScopeMgmt.Scope;
				using (DirectoryEntry rootds = CurrentSettings.currentScopeMgmt == null ? new DirectoryEntry("LDAP://RootDSE") : new DirectoryEntry(string.Format("LDAP://{0}/RootDSE", CurrentSettings.currentScopeMgmt.ConnectedDC), CurrentSettings.currentScopeMgmt.Username, CurrentSettings.currentScopeMgmt.Password))
				{
					// domainFunctionality from RootDSE decides whether the deleted-object probe
					// runs; at 2 or below, native mode stays true.
					int domainFunctionality = int.Parse(rootds.Properties["domainFunctionality"][0].ToString());
					bool isDomainFunctionalityNativeMode = true;
					using (DirectoryEntry scopeEntry = CurrentSettings.currentScopeMgmt == null ? System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry() : new DirectoryEntry(string.Format("LDAP://{0}/{1}", CurrentSettings.currentScopeMgmt.ConnectedDC, CurrentSettings.currentScopeMgmt.Scope), CurrentSettings.currentScopeMgmt.Username, CurrentSettings.currentScopeMgmt.Password))
					using (DirectoryEntry oDE = CurrentSettings.currentScopeMgmt == null ? new DirectoryEntry(string.Format("LDAP://{0}", domainName)) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", CurrentSettings.currentScopeMgmt.ConnectedDC, domainName), CurrentSettings.currentScopeMgmt.Username, CurrentSettings.currentScopeMgmt.Password))
					{
						if (domainFunctionality > 2)
						{
							// A single hit switches to the per-user path, and the loop breaks at
							// the first result.
							using (DirectorySearcher sUser = new DirectorySearcher(scopeEntry, "(&(isdeleted=TRUE))"))
							{
								using (SearchResultCollection rsUser = sUser.FindAll())
								{
									foreach (SearchResult user in rsUser)
									{
										isDomainFunctionalityNativeMode = false;
										break;
									}
								}
							}
						}
						// 42 days is the fallback when the domain has no maxPwdAge. The stored
						// attribute is a negative interval, so a value read from it is negative:
						// -36288000000000 ticks gives -42.
						double maxPwdAge = 42;
                        using (DirectorySearcher dsMaxPwdAge = new DirectorySearcher(scopeEntry, "(objectClass=domain)", null, SearchScope.Base))
						{
							SearchResult rMaxPwdAge = dsMaxPwdAge.FindOne();
							if (rMaxPwdAge.Properties.Contains("maxPwdAge"))
							{
								TimeSpan maxPwdAgeTicks = TimeSpan.FromTicks((long)rMaxPwdAge.Properties["maxPwdAge"][0]);
								maxPwdAge = maxPwdAgeTicks.TotalDays;
							}

							if (isDomainFunctionalityNativeMode)
							{
								long upperBoundary = long.MinValue;
								long lowerBoundary = long.MinValue;
                                string searchCondition = string.Empty;
								if (!expired)
								{
                                    DateTime currentdate = DateTime.Now;
                                    // With maxPwdAge at -42, the bounds are now minus 42 days and
                                    // now minus 12 days, so a password set in that span reaches
                                    // the limit within the next 30 days. Flag 2 (disabled) and
                                    // 65536 (password never expires) accounts are left out.
                                    DateTime futureDate = currentdate.AddDays(maxPwdAge);
                                     upperBoundary = futureDate.ToFileTimeUtc();
                                     DateTime currentdate1 = DateTime.Now;
                                     DateTime futureDateTime = currentdate1.AddDays(maxPwdAge + 30);
                                     lowerBoundary = futureDateTime.ToFileTimeUtc();
                                     searchCondition =string.Format("(&(objectCategory=user)(pwdlastset>={0})(pwdlastset<={1})(!userAccountControl:1.2.840.113556.1.4.803:=2)(!userAccountControl:1.2.840.113556.1.4.803:=65536))", upperBoundary, lowerBoundary);
								}
								else
								{
                                    DateTime currentdate = DateTime.Now;
                                    DateTime futureDate = currentdate.AddDays(maxPwdAge);
                                    // Anything set at or before now plus maxPwdAge, for example 42
                                    // days ago, has reached the limit.
                                    upperBoundary = futureDate.ToFileTimeUtc();
                                    searchCondition = string.Format("(&(objectCategory=user)(pwdlastset<={0})(!userAccountControl:1.2.840.113556.1.4.803:=2)(!userAccountControl:1.2.840.113556.1.4.803:=65536))", upperBoundary);
								}
								// Counted against oDE, the domain root, not against the scope
								// entry.
								retCount = GetObjectsCount(oDE, searchCondition, false);
							}
							else
							{
                                // Only person users with group membership and without flag 65536;
                                // pwdLastSet=0 or >=1 matches any value.
                                using (DirectorySearcher userSearcher = new DirectorySearcher(oDE, string.Format("(&(objectClass=user)(objectCategory=person)(!userAccountControl:1.2.840.113556.1.4.803:={0})(memberof=*)(|(pwdLastSet=0)(pwdLastSet>=1)))", 65536), new string[] { "msDS-PSOApplied", "pwdLastSet" }))
								{
									userSearcher.PageSize = 1000;
                                    DateTime dNow30 = DateTime.Now.AddDays(30);
									foreach (SearchResult u in userSearcher.FindAll())
									{
										DirectoryEntry eu = u.GetDirectoryEntry();
										eu.RefreshCache(new string[] { "msDS-User-Account-Control-Computed" });
										double tmpMaxPwdAge = maxPwdAge;
										try
										{
											// Throws when no password settings object applies, and
											// the empty catch then keeps the domain maxPwdAge for
											// this user.
											var psoDN = eu.Properties["msDS-PSOApplied"][0].ToString();
                                            using (DirectorySearcher dsPso = new DirectorySearcher(scopeEntry, string.Format("(distinguishedName={0})", psoDN)))
                                            {
                                                var psoEntry = dsPso.FindOne();
                                                if (psoEntry != null)
                                                {
                                                    // The PSO's own maximum age, also a negative
                                                    // interval, replaces the domain value.
                                                    tmpMaxPwdAge = TimeSpan.FromTicks((long)psoEntry.Properties["msDS-MaximumPasswordAge"][0]).TotalDays;
                                                }
                                            }
										}
										catch
										{
										}

										var pls = ADReportUtilNew.GetPropertyValue(u, "pwdLastSet").ToString();
										// A "0" or empty pwdLastSet is skipped, so such users are
										// never counted.
										if (!string.Equals("0", pls) && !string.IsNullOrEmpty(pls))
										{
											DateTime pwdLastSet = DateTime.Parse(pls, System.Globalization.CultureInfo.InvariantCulture);
											// Subtracting the negative age moves forward: set 10
											// days ago with -42 gives expiry in 32 days, outside
											// the 30-day window, so it is not counted.
											var passwordExpiresAt = pwdLastSet.AddDays(-tmpMaxPwdAge);
											if (passwordExpiresAt < DateTime.Now && expired != false)
											{
												retCount++;
											}
											else if (passwordExpiresAt > DateTime.Now && dNow30 > passwordExpiresAt && !expired)
											{
												retCount++;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch
			{
			}

			return retCount;
		}

		/// <summary>
		/// Counts enabled objects of the given type, not flagged 65536, whose lastLogon is at least
		/// 30 days old. With more than one controller in the map, an object counts only when every
		/// queried controller reports it as stale.
		/// </summary>
		public static int GetInactiveUserCount(ObjectType objType, DirectoryEntry entry)
		{
			int count = 0;
			// The map is keyed by controller, and only entries flagged true are queried; its size
			// chooses the path below.
			var domainControllerIPs = ADUtil.GetDomainControllers(CurrentSettings.currentScopeMgmt);
			long time = DateTime.Now.AddDays(-30).ToFileTimeUtc();
            string query = string.Format("(&(objectCategory={0})(objectClass=*)(!userAccountControl:1.2.840.113556.1.4.803:=2)(!userAccountControl:1.2.840.113556.1.4.803:=65536)(lastLogon<={1}))", objType.ToString(), time);
			if (domainControllerIPs.Count > 1)
			{
				int dcAlive = 0;
				var finalData = new DataTable();
				try
				{
					foreach (KeyValuePair<string, bool> ip in domainControllerIPs)
					{
						if (ip.Value)
						{
							try
							{
								var dcData = new DataTable();
								dcData.Columns.Add("distinguishedName");
								// The column is named for the controller and the rows are keyed by
								// distinguishedName, so Merge lines rows up by object and adds one
								// column per controller.
								dcData.Columns.Add(ip.Key);
								dcData.PrimaryKey = new DataColumn[] { dcData.Columns["distinguishedName"] };
								// lastLogon is kept by each controller, so each one is asked on its own.
								using (DirectoryEntry dcEntry = new DirectoryEntry(string.Format("LDAP://{0}/{1}", ip.Key, entry.Properties["distinguishedName"][0]), entry.Username, entry.Password))
								using (DirectorySearcher searcher = new DirectorySearcher(dcEntry, query, new string[] { "lastLogon", "distinguishedName" }))
								{
									searcher.PageSize = 1000;
									foreach (SearchResult result in searcher.FindAll())
									{
										var lastLogon = ADReportUtilNew.GetPropertyValue(result, "lastLogon");
										// An empty lastLogon becomes -1, so the cell is non-empty
										// and the object still counts as reported by this
										// controller; a null stays null and later reads as empty.
										if (lastLogon != null && string.IsNullOrEmpty(lastLogon.ToString()))
										{
											lastLogon = "-1";
										}

										dcData.Rows.Add(result.Properties["distinguishedName"][0].ToString(), lastLogon);
									}
								}
								// Merge adds this controller's column to finalData and joins rows
								// on the key. A controller that throws is skipped and not counted
								// in dcAlive.
								finalData.Merge(dcData);
								dcAlive++;
							}
							catch (Exception)
							{
							}
						}
					}
					// With one responding controller or none, every merged row counts.
					if (dcAlive <= 1)
					{
						count = finalData.Rows.Count;
					}
					else
					{
						foreach (DataRow dRow in finalData.Rows)
						{
							List<DateTime> dates = new List<DateTime>();
							var isDatePresent = false;
							foreach (KeyValuePair<string, bool> dc in domainControllerIPs)
							{
								if (dc.Value)
								{
									DateTime tConv;
									if (DateTime.TryParse((dRow[dc.Key] ?? "").ToString(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out tConv))
									{
										dates.Add(tConv);
									}

									if (!isDatePresent)
									{
										// An empty cell means this controller did not return the
										// object as stale, and one such cell excludes the row. For
										// example, X returned by A and B counts, while Y returned
										// only by A does not.
										isDatePresent = (string.IsNullOrEmpty((dRow[dc.Key] ?? "").ToString()) ? true : false);
									}
								}
							}

							if (!isDatePresent)
							{
								count++;
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}
			else
			{
				// With a single controller or none in the map, one search on the passed entry
				// gives the count.
				count = GetObjectsCount(entry, query, false);
			}

			return count;
		}
	}
}
