/*
 * Exercises the helper utilities against the live sample directory: group and container listing,
 * controllers, object creation and update, password policies, the object picker, reports, the
 * dashboard and the schedule triggers. Calls are made either with no scope, using the default
 * connection, or with the explicit Scope. Results are checked against what ldapsearch reads
 * independently through Read and Sample. Tests that write to the directory undo their writes in
 * finally blocks, so every test sees the same sample objects and counts.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using CommonLibrary;
using GeneralLib;
using GeneralLib.DesktopControls;
using Helper;
using Xunit;

namespace Tests
{
    public class HelperTests
    {
        private const string Staff = "OU=Staff," + Sample.Base;
        /// <summary>
        /// All Staff has Frank as a direct member and Sales Team nested in it.
        /// </summary>
        private const string AllStaff = "CN=All Staff,OU=Groups," + Sample.Base;
        private const string SalesTeam = "CN=Sales Team,OU=Groups," + Sample.Base;
        /// <summary>
        /// A fine-grained password policy in the domain's password settings container.
        /// </summary>
        private const string StrictPolicy = "CN=Strict Policy,CN=Password Settings Container,CN=System," + Sample.Base;

        /// <summary>
        /// An explicit controller and credentials. Passing null instead makes the helpers use their
        /// default connection, and several tests compare the two.
        /// </summary>
        private static readonly ScopeManagement Scope = new ScopeManagement { DomainName = "sample.test", Scope = Sample.Base, ConnectedDC = "localhost", Username = "Administrator@sample.test", Password = "Passw0rd!" };

        public HelperTests()
        {
            // Each test gets an empty sample data folder, so files such as DashBoard.xml come only
            // from the test itself.
            Sample.NewDataFolder();
        }

        private static string Cn(string dn)
        {
            // Takes the text between CN= and the first comma: CN=Alice Sample,OU=Staff,... gives
            // Alice Sample.
            return dn.Substring(3, dn.IndexOf(',') - 3);
        }

        private static string[] Read(string dn, string attribute)
        {
            return Sample.LdapTool("ldapsearch", "-LLL -o ldif-wrap=no -b \"" + dn + "\" -s base " + attribute)
                .Where(l => l.StartsWith(attribute + ": ")).Select(l => l.Substring(attribute.Length + 2)).ToArray();
        }

        [Fact]
        public void Group_members_are_direct_or_through_nested_groups()
        {
            // Without nesting only direct user members count; with it, Ivan and Judy come in
            // through nested groups.
            Assert.Equal(new[] { "Alice Sample", "Frank Sample" }, ADUtil.GetGroupMembers(AllStaff, false, ObjectType.User).Select(Cn).OrderBy(n => n));
            Assert.Equal(new[] { "Alice Sample", "Frank Sample", "Ivan Sample", "Judy Sample" }, ADUtil.GetGroupMembers(AllStaff, true, ObjectType.User).Select(Cn).OrderBy(n => n));
            // A group that does not exist gives an empty list rather than an exception.
            Assert.Empty(ADUtil.GetGroupMembers("CN=No Such Group,OU=Groups," + Sample.Base, true, ObjectType.User));
        }

        [Theory]
        [InlineData(ObjectType.Group, "Sales Team")]
        [InlineData(ObjectType.Computer, "WS01")]
        public void Group_members_are_only_of_the_asked_type(ObjectType type, string member)
        {
            // The same group, filtered by type, yields only its group member or only its computer
            // member.
            Assert.Equal(new[] { member }, ADUtil.GetGroupMembers(AllStaff, false, type).Select(Cn));
        }

        [Fact]
        public void Container_members_are_one_level_or_the_whole_subtree_of_the_asked_type()
        {
            var oneLevel = ADUtil.GetContainerMembers(Staff, false, ObjectType.User).Select(Cn).ToList();
            var subtree = ADUtil.GetContainerMembers(Staff, true, ObjectType.User).Select(Cn).ToList();

            // Eight users sit directly in Staff, and the subtree adds exactly Ivan and Judy from
            // below it.
            Assert.Equal(8, oneLevel.Count);
            Assert.DoesNotContain("Ivan Sample", oneLevel);
            Assert.Equal(oneLevel.Concat(new[] { "Ivan Sample", "Judy Sample" }).OrderBy(n => n), subtree.OrderBy(n => n));
            // Workstations holds no users but four computers, so the type filter decides the
            // result.
            Assert.Empty(ADUtil.GetContainerMembers("OU=Workstations," + Sample.Base, false, ObjectType.User));
            Assert.Equal(4, ADUtil.GetContainerMembers("OU=Workstations," + Sample.Base, false, ObjectType.Computer).Count);
        }

        [Fact]
        public void Domain_controllers_are_listed_online_or_offline()
        {
            // Without a scope, controllers are named as given, in lower case and in full; with the
            // scope they are short upper-case names. Each maps to whether it answered, so the
            // unreachable olddc.invalid maps to false.
            Assert.Equal(new Dictionary<string, bool> { { "localhost", true }, { "olddc.invalid", false } }, ADUtil.GetDomainControllers(null));
            Assert.Equal(new Dictionary<string, bool> { { "LOCALHOST", true }, { "OLDDC", false } }, ADUtil.GetDomainControllers(Scope));
            Assert.Equal("localhost", ADUtil.GetConnectedDNS(null));
            Assert.Equal("LOCALHOST", ADUtil.GetConnectedDNS(Scope));
        }

        [Fact]
        public void A_failed_bind_gives_no_controllers_no_count_and_no_result()
        {
            // The same as Scope but with a wrong password.
            var wrong = new ScopeManagement { DomainName = "sample.test", Scope = Sample.Base, ConnectedDC = "localhost", Username = "Administrator@sample.test", Password = "wrong" };

            // Each helper turns the failed bind into an empty, zero or null result instead of
            // throwing.
            Assert.Empty(ADUtil.GetDomainControllers(wrong));
            Assert.Equal(string.Empty, ADUtil.GetConnectedDNS(wrong));
            Assert.Equal(0, ObjectPickerUtil.GetADUsersCount(wrong));
            Assert.Null(ADReportUtilNew.GetSearchResultFromDn("CN=Alice Sample," + Staff, wrong));
        }

        [Fact]
        public void A_user_is_created_with_its_password_attributes_and_groups()
        {
            // member takes an operation and then a DN, as in Add;<dn>. A license status is
            // required, as the creation-failure test shows.
            var data = new Dictionary<string, object>
            {
                { "UserAccountName", "zoe" }, { "FirstName", "Zoe" }, { "LastName", "Test" }, { Constants.LicenseStatus, "Licensed" },
                { "mail", "zoe@sample.test" }, { "member", "Add;" + SalesTeam },
            };
            try
            {
                // 512 is the normal-account flag of userAccountControl, so the account is created
                // enabled.
                string result = ADObjectCreationUtil.CreateObject(data, ObjectType.User, Staff, new CreateUserBasicOptions { Password = "Secret#456", UserAccountControl = 512 }, AttributeUpdationMode.SetAttributeOnceFailIfExists, null);

                Assert.StartsWith("User Successfully Created", result);
                Assert.Equal(new[] { "zoe" }, Read("CN=Zoe Test," + Staff, "sAMAccountName"));
                Assert.Equal(new[] { "zoe@sample.test" }, Read("CN=Zoe Test," + Staff, "mail"));
                Assert.Equal(new[] { "512" }, Read("CN=Zoe Test," + Staff, "userAccountControl"));
                Assert.Equal(new[] { SalesTeam }, Read("CN=Zoe Test," + Staff, "memberOf"));
                // Binding as zoe with the given password proves that the password was set.
                Assert.Contains("dn: CN=Zoe Test," + Staff, Sample.LdapTool("ldapsearch", "-LLL -b \"CN=Zoe Test," + Staff + "\" -s base 1.1", null, "-D zoe@sample.test -w Secret#456"));
            }
            finally
            {
                // Deleted whatever the outcome, so a later run can create zoe again and the counts
                // in other tests stay fixed.
                Sample.LdapTool("ldapdelete", "\"CN=Zoe Test," + Staff + "\"");
            }
        }

        [Fact]
        public void A_contact_is_created_in_a_scope()
        {
            try
            {
                // For a contact, the CN key gives the name. The result joins the creation message
                // and the update message with a line break.
                string result = ADObjectCreationUtil.CreateObject(new Dictionary<string, object> { { "CN", "Carl Contact" }, { "UserAccountName", "carl" }, { "mail", "carl@example.test" } }, ObjectType.Contact, Staff, null, AttributeUpdationMode.BroadcastWithFailure, Scope);

                Assert.Equal("Contact Successfully Created" + Environment.NewLine + "Successfully Updated Attributes Without Any Error!", result);
                Assert.Equal(new[] { "carl@example.test" }, Read("CN=Carl Contact," + Staff, "mail"));
                Assert.Contains("contact", Read("CN=Carl Contact," + Staff, "objectClass"));
            }
            finally
            {
                Sample.LdapTool("ldapdelete", "\"CN=Carl Contact," + Staff + "\"");
            }
        }

        [Fact]
        public void Creating_says_why_it_cannot()
        {
            var existing = new Dictionary<string, object> { { "UserAccountName", "alice2" }, { "CN", "Alice Sample" }, { Constants.LicenseStatus, "Licensed" } };
            var unlicensed = new Dictionary<string, object> { { "UserAccountName", "nolicence" } };
            var unnamed = new Dictionary<string, object> { { Constants.LicenseStatus, "Licensed" } };

            // Alice Sample already exists in Staff, so the name clash is reported.
            Assert.Contains("already exists", ADObjectCreationUtil.CreateObject(existing, ObjectType.User, Staff, null, AttributeUpdationMode.BroadcastWithFailure, null));
            // Without a license status nothing is created, and the reason names the object type.
            Assert.Equal("No License Data To Continue Creting New User Object", ADObjectCreationUtil.CreateObject(unlicensed, ObjectType.User, Staff, null, AttributeUpdationMode.BroadcastWithFailure, null));
            Assert.Equal("No License Data To Continue Creting New Contact Object", ADObjectCreationUtil.CreateObject(new Dictionary<string, object>(), ObjectType.Contact, Staff, null, AttributeUpdationMode.BroadcastWithFailure, null));
            // Without UserAccountName, the KeyNotFoundException message comes back as the result.
            Assert.Contains("not present in the dictionary", ADObjectCreationUtil.CreateObject(unnamed, ObjectType.User, Staff, null, AttributeUpdationMode.BroadcastWithFailure, null));
        }

        [Fact]
        public void Updates_add_and_remove_members_and_values_and_keep_what_succeeded()
        {
            const string Frank = "CN=Frank Sample," + Staff;
            try
            {
                // One update mixes operations: member adds Sales Team and removes All Staff,
                // otherTelephone takes two values split on the semicolon, and noSuchAttribute
                // fails.
                string result = ADObjectCreationUtil.UpdateObject(Frank, new Dictionary<string, object>
                {
                    { "description", "Updated" }, { "member", "Add;" + SalesTeam + ";Remove;" + AllStaff }, { "otherTelephone", "111;222" }, { "noSuchAttribute", "x" },
                }, AttributeUpdationMode.BroadcastWithFailure, null);

                // In BroadcastWithFailure mode the failure is reported first, by attribute name,
                // while the other changes are still written.
                Assert.StartsWith("noSuchAttribute(", result);
                Assert.Equal(new[] { "Updated" }, Read(Frank, "description"));
                Assert.Equal(new[] { SalesTeam }, Read(Frank, "memberOf"));
                Assert.Equal(new[] { "111", "222" }, Read(Frank, "otherTelephone"));

                // The DirectoryEntry overload with the scope: Remove;111 drops one value and
                // leaves 222, and an empty string clears description.
                result = ADObjectCreationUtil.UpdateObject(new DirectoryEntry("LDAP://" + Frank), new Dictionary<string, object> { { "otherTelephone", "Remove;111" }, { "description", "" } }, AttributeUpdationMode.SetAttributeOnceFailIfExists, Scope);

                Assert.Equal("Successfully Updated Attributes Without Any Error!", result);
                Assert.Equal(new[] { "222" }, Read(Frank, "otherTelephone"));
                Assert.Empty(Read(Frank, "description"));
            }
            finally
            {
                // Restores Frank's membership and removes otherTelephone through ldapmodify, with
                // the LDIF fed on standard input.
                ADObjectCreationUtil.UpdateObject(Frank, new Dictionary<string, object> { { "member", "Remove;" + SalesTeam + ";Add;" + AllStaff } }, AttributeUpdationMode.BroadcastWithFailure, null);
                Sample.LdapTool("ldapmodify", string.Empty, "dn: " + Frank + "\nchangetype: modify\ndelete: otherTelephone\n");
            }
        }

        [Fact]
        public void A_failed_update_set_at_once_writes_nothing_and_keeps_the_object()
        {
            // Creates a contact of its own to update, so a failure cannot leave a sample object
            // changed.
            Sample.LdapTool("ldapadd", string.Empty, "dn: CN=Throwaway," + Staff + "\nobjectClass: contact\n");
            try
            {
                // Written at once, a bad attribute fails the whole change, so the valid
                // description is not written either.
                string result = ADObjectCreationUtil.UpdateObject("CN=Throwaway," + Staff, new Dictionary<string, object> { { "description", "Kept?" }, { "noSuchAttribute", "x" } }, AttributeUpdationMode.SetAttributeOnceFailIfExists, null);

                Assert.StartsWith("If Error Comes Due To Already Existing Object Then Ignore This Error.", result);
                // The object is still there, exactly once.
                Assert.Equal(1, Sample.Count("(cn=Throwaway)"));
                Assert.Empty(Read("CN=Throwaway," + Staff, "description"));
            }
            finally
            {
                Sample.LdapTool("ldapdelete", "\"CN=Throwaway," + Staff + "\"");
            }
        }

        [Fact]
        public void Password_policies_are_read_from_the_domain()
        {
            // The sample domain holds exactly one fine-grained policy.
            var policy = PasswordPolicyUtil.GetPolicies(Scope).Single();

            Assert.Equal("Strict Policy", policy.PolicyName);
            // Ages are in days; history length and lockout threshold are counts.
            Assert.Equal(new[] { 30, 1, 10, 5 }, new[] { policy.MaxPasswordAge, policy.MinPasswordAge, policy.PasswordHistoryLength, policy.LockoutThreshold });
            // Lockout times are whole minutes: 2 hours and 90 minutes.
            Assert.Equal(new[] { 120, 90 }, new[] { policy.LockoutDuration, policy.LockoutObservation });
            // The policy applies to Sales Team, and the resolved policy text is its description.
            Assert.Equal(new[] { SalesTeam }, PasswordPolicyUtil.GetAppliedPolicies(StrictPolicy));
            Assert.Equal("Stricter rules for the sales team", PasswordPolicyUtil.GetResolvedPolicy(StrictPolicy));
            Assert.Equal(120, PasswordPolicyUtil.GetPasswordPolicyInfoFromDN(StrictPolicy).LockoutDuration);
        }

        [Fact]
        public void A_policy_is_found_by_a_DN_with_parentheses()
        {
            const string Contractors = "CN=Temp (Contractors),CN=Password Settings Container,CN=System," + Sample.Base;
            // Durations are negative counts of 100-nanosecond units: -25920000000000 is 30 days,
            // -864000000000 is one day and -18000000000 is thirty minutes.
            Sample.LdapTool("ldapadd", string.Empty, "dn: " + Contractors + "\nobjectClass: msDS-PasswordSettings\nmsDS-PasswordSettingsPrecedence: 20\n" +
                "msDS-MaximumPasswordAge: -25920000000000\nmsDS-MinimumPasswordAge: -864000000000\nmsDS-MinimumPasswordLength: 8\nmsDS-PasswordHistoryLength: 5\n" +
                "msDS-PasswordComplexityEnabled: TRUE\nmsDS-PasswordReversibleEncryptionEnabled: FALSE\nmsDS-LockoutObservationWindow: -18000000000\n" +
                "msDS-LockoutDuration: -18000000000\nmsDS-LockoutThreshold: 0\n");
            try
            {
                // The lookup has to cope with parentheses in the DN, which in an LDAP filter would
                // need escaping.
                Assert.Equal("Temp (Contractors)", PasswordPolicyUtil.GetPasswordPolicyInfoFromDN(Contractors).PolicyName);
            }
            finally
            {
                Sample.LdapTool("ldapdelete", "\"" + Contractors + "\"");
            }
        }

        [Fact]
        public void A_user_gets_its_fine_grained_policy_else_the_domain_policy()
        {
            // Ivan, under Sales, gets Strict Policy. Alice falls back to the default domain
            // policy: 42 days, a 30-minute lockout, a threshold of 3 and complexity on.
            var ivan = PasswordPolicyUtil.GetPasswordPolicyForUser("CN=Ivan Sample,OU=Sales," + Staff);
            var alice = PasswordPolicyUtil.GetPasswordPolicyForUser("CN=Alice Sample," + Staff);

            Assert.Equal(new object[] { "Strict Policy", 30, 120 }, new object[] { ivan.PolicyName, ivan.MaxPasswordAge, ivan.LockoutDuration });
            Assert.Equal(new object[] { "Default Domain Policy", 42, 30, 3, true }, new object[] { alice.PolicyName, alice.MaxPasswordAge, alice.LockoutDuration, alice.LockoutThreshold, alice.PasswordComplexity });
        }

        [Fact]
        public void The_object_picker_lists_children_and_matching_objects()
        {
            // The children of Staff include OUs and users, with the scope or without it.
            Assert.Contains("OU=Sales," + Staff, ObjectPickerUtil.GetOUAndContainerObjPropertiesFromDN(Staff, Scope));
            Assert.Contains("CN=Alice Sample," + Staff, ObjectPickerUtil.GetOUAndContainerObjPropertiesFromDN(Staff, null));

            var rows = new List<List<string>>();
            bool stop = false;
            // The status callback is ignored and each matching row is collected. stop is passed by
            // reference and never set, so the search runs to its end.
            ObjectPickerUtil.GetADobjProperties(Sample.Base, ObjectType.User, null, "ali", s => { }, (row, count) => rows.Add(row), ref stop);

            // Only Alice matches ali, giving her name and DN.
            Assert.Equal(new[] { "Alice Sample", "CN=Alice Sample," + Staff }, rows.Single());
            Assert.Equal(Sample.Count("(&(objectCategory=Person)(objectClass=user))"), ObjectPickerUtil.GetADUsersCount(null));
        }

        [Fact]
        public void Search_filters_are_built_from_conditions_and_modes()
        {
            var setting = new ObjTypeSearchSetting { objType = ObjectType.User, isNeedAnd = false, propertyWidSearchMode = { { "sn", (int)SearchMode.StartWith }, { "mail", (int)(SearchMode.Equal | SearchMode.Exclude) } } };

            // For a(b, the parenthesis is escaped as \28. With isNeedAnd false the conditions are
            // joined in (|...): sn StartWith gives (sn=a\28b*), mail Equal gives (mail=a\28b) and
            // Exclude gives (!(mail=*a\28b*)), and the name contains-test follows outside.
            Assert.Equal("(&(objectClass=User)(objectCategory=User)(|(sn=a\\28b*)(mail=a\\28b)(!(mail=*a\\28b*)))(name=*a\\28b*))", ObjectPickerUtil.GetFilterQueryString(setting, "a(b"));
            // A single attribute gives just the type parts and its own test.
            Assert.Equal("(&(objectClass=User)(objectCategory=User)(sn=smi*))", ObjectPickerUtil.GetQueryStrForAttribute("sn", (int)SearchMode.StartWith, "smi", ObjectType.User));
            // Flags are read back as their mode names.
            Assert.Equal(new[] { "StartWith", "Include" }, ObjectPickerUtil.GetSearchModeOptListFromEnum((int)(SearchMode.StartWith | SearchMode.Include)));
        }

        [Fact]
        public void Reports_find_an_object_by_its_DN()
        {
            // Without a scope the path uses the domain name; with one it uses the scope's
            // controller.
            Assert.Equal("LDAP://sample.test/CN=Alice Sample," + Staff, ADReportUtilNew.GetSearchResultFromDn("CN=Alice Sample," + Staff).Path);
            Assert.Equal("LDAP://localhost/CN=Alice Sample," + Staff, ADReportUtilNew.GetSearchResultFromDn("CN=Alice Sample," + Staff, Scope).Path);
            Assert.Null(ADReportUtilNew.GetSearchResultFromDn("CN=Nobody," + Staff));
            // Its attribute names are in the string table, which is not part of the source.
            Assert.Equal(string.Empty, ADReportUtilNew.GetPropertyValue("CN=Alice Sample," + Staff, "mail"));
        }

        [Theory]
        [InlineData("OU=Protected", true)]
        [InlineData("OU=Staff", false)]
        public void Accidental_deletion_protection_is_a_deny_rule_for_everyone(string ou, bool isProtected)
        {
            // OU=Protected carries the deny rule and OU=Staff does not.
            Assert.Equal(isProtected, ADReportUtilNew.IsaccidentalDeletionEnabled(new DirectoryEntry("LDAP://" + ou + "," + Sample.Base)));
        }

        [Fact]
        public void The_dashboard_update_counts_and_saves_each_block()
        {
            var blocks = new List<DashBoardData>();
            // Status messages are ignored, and each block is collected as it is produced, users
            // first and computers second.
            DashBoadUpdater.UpdateDashBoard(s => { }, blocks.Add);

            var users = blocks[0].Values;
            Assert.Equal(Sample.Count("(objectCategory=user)"), users["All"]);
            // Fixed counts of the sample data.
            Assert.Equal(new[] { 1, 3, 1, 1 }, new[] { users["Locked Out"], users["Inactive Users"], users["Expiring"], users["Expired"] });
            // The filter uses the bitwise-AND matching rule on userAccountControl bit 2, the
            // disabled flag, so enabled users minus inactive ones must equal the active count.
            Assert.Equal(Sample.Count("(&(objectCategory=user)(!(userAccountControl:1.2.840.113556.1.4.803:=2)))") - users["Inactive Users"], users["Active Users"]);
            Assert.Equal(Sample.Count("(objectCategory=computer)"), blocks[1].Values["All"]);
            Assert.Equal(3, blocks[1].Values["Inactive Computers"]);
            // The blocks are also saved to DashBoard.xml in the data folder.
            Assert.True(File.Exists(Path.Combine(CommonVariables.DataFolder, "DashBoard.xml")));
        }

        [Fact]
        public void A_start_date_still_ahead_runs_first_at_its_run_time()
        {
            // The start is three days ahead, and RunTime is hour then minute, so the first run
            // falls at the start plus 9 h 15 min.
            DateTime start = DateTime.Today.AddDays(3), expected = start.AddHours(9).AddMinutes(15);

            Assert.Equal(expected, ExpireReportTriggerUtil.GetNextRun(new ADATSchedule { StartDate = start, RunTime = new[] { 9, 15 } }));
            Assert.Equal(expected, ExpireCleanUpTriggerUtil.GetNextRun(new ScheduleCleanUpInfo { StartDate = start, RunTime = new[] { 9, 15 } }));
        }

        [Fact]
        public void A_wake_up_that_ends_a_capped_wait_only_waits_again()
        {
            // The cap is 14 days, or 1,209,600,000 ms. A start 40 days ahead lies beyond it, so
            // the timer wakes long before the start.
            double cap = TimeSpan.FromDays(14).TotalMilliseconds;
            var report = new ADATSchedule { TargetScope = "", StartDate = DateTime.Today.AddDays(40), Info = { new ADATScheduleInfo() } };
            var cleanUp = new ScheduleCleanUpInfo { TargetDomain = "", StartDate = DateTime.Today.AddDays(40) };
            foreach (var trigger in new[] { Tuple.Create(typeof(ExpireReportTriggerUtil), "TimerElapsedEventHandler", (object)report), Tuple.Create(typeof(ExpireCleanUpTriggerUtil), "TriggerStart", (object)cleanUp) })
            {
                using (var timer = new GeneralLib.SchedulerUtil.ASNTimer(cap) { Tag = trigger.Item3 })
                {
                    // Calls the private static elapsed handler as if the timer had fired, with the
                    // timer as sender.
                    trigger.Item1.GetMethod(trigger.Item2, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { timer, null });

                    // With the start still ahead, the handler only re-arms the timer at the cap.
                    Assert.True(timer.Enabled);
                    Assert.Equal(cap, timer.Interval);
                }
            }
        }

        [Fact]
        public void Actions_whose_strings_are_hidden_end_in_the_string_table_exception()
        {
            // GetObjectsCount throws NotSupportedException rather than returning a count, and the
            // test checks its message.
            var ex = Assert.Throws<NotSupportedException>(() => ADActionUtil.GetObjectsCount(ObjectType.User, Scope));
            Assert.Contains("the string table is not part of the source", ex.Message);
        }
    }
}
