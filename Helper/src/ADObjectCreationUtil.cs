namespace Helper
{
    using System;
    using System.Collections.Generic;
    using System.DirectoryServices;
    using System.IO;
    using GeneralLib;
    using GeneralLib.ADUtil;
    using GeneralLib.DesktopControls;

    /// <summary>
    /// Class For A Simple Object Creation But With Errors If Any And Without Any License
    /// </summary>
    public class ADObjectCreationUtil
    {
        #region CreateObject

        /// <summary>
        /// Method To Create A New Object In Active Directory
        /// </summary>
        /// <param name="objData">Object Properties To Be Entered On New Object</param>
        /// <param name="objType">Object Type Of Object Getting Created</param>
        /// <param name="targetDn">Target OU Where Object To Be Created</param>
        /// <param name="basicOptions">Optional Options</param>
        /// <param name="updateMode">Change Broadcast Or Set Once Discarding Changes</param>
        /// <param name="scopeMgmt">Scope Management Class</param>
        /// <returns>Success or Failure with Reason</returns>
        public static string CreateObject(Dictionary<string, object> objData, ObjectType objType, string targetDn, object basicOptions, AttributeUpdationMode updateMode, ScopeManagement scopeMgmt)
        {
            string retVal = string.Empty;
            try
            {
                // With scopeMgmt the bind goes to its named domain controller using its
                // credentials. Without it, the default server and the current process credentials
                // are used.
                DirectoryEntry rootEntry = scopeMgmt == null ? new DirectoryEntry(string.Format("LDAP://{0}", targetDn)) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, targetDn), scopeMgmt.Username, scopeMgmt.Password);

                bool containsLicenseData = false;
                string rdnAttr = string.Empty;
                switch (objType)
                {
                    case ObjectType.User:
                        // A user is created only when the LicenseStatus key is present.
                        containsLicenseData = objData.ContainsKey(Constants.LicenseStatus);
                        if (containsLicenseData)
                        {
                            if (objData.ContainsKey("UserPrincipalName"))
                            {
                                rdnAttr = objData["UserPrincipalName"].ToString();
                            }
                            else if (objData.ContainsKey("FirstName") && objData.ContainsKey("LastName"))
                            {
                                rdnAttr = objData["FirstName"] + " " + objData["LastName"];
                            }
                            else if (objData.ContainsKey("DisplayName"))
                            {
                                rdnAttr = objData["DisplayName"].ToString();
                            }
                            else if (objData.ContainsKey("CN"))
                            {
                                rdnAttr = objData["CN"].ToString();
                            }

                            // If no naming key gave a value, UserAccountName becomes the CN.
                            // UserAccountName must be present, or the lookup throws and the catch
                            // below returns its message. Example: FirstName "Ann" and LastName
                            // "Lee" give "CN=Ann Lee".
                            rdnAttr = string.IsNullOrEmpty(rdnAttr) ? objData["UserAccountName"].ToString() : rdnAttr;
                            // The entry is committed with only its CN and sAMAccountName first,
                            // because SetPassword below works on an object that already exists in
                            // the directory.
                            DirectoryEntry newObj = rootEntry.Children.Add(string.Format("CN={0}", rdnAttr), objType.ToString());
                            newObj.Properties["sAMAccountName"].Add(objData["UserAccountName"]);
                            newObj.CommitChanges();
                            retVal = "User Successfully Created";

                            if (basicOptions != null)
                            {
                                CreateUserBasicOptions basicOpt = (CreateUserBasicOptions)basicOptions;
                                if (!string.IsNullOrWhiteSpace(basicOpt.Password))
                                {
                                    newObj.Invoke("SetPassword", basicOpt.Password);
                                    // userAccountControl is set after SetPassword and committed
                                    // together with pwdLastSet in one CommitChanges.
                                    newObj.Properties["userAccountControl"].Value = (int)basicOpt.UserAccountControl;
                                    if (basicOpt.ChangePwdAtNextLogon)
                                    {
                                        // A pwdLastSet of 0 makes the user change the password at
                                        // next logon.
                                        newObj.Properties["pwdLastSet"].Value = 0;
                                    }

                                    newObj.CommitChanges();
                                }
                            }

                            // The keys used above to name and gate the user are no attributes, so
                            // they are taken out of the caller's dictionary; every key left in
                            // objData is passed on as an attribute name.
                            foreach (string usedKey in new[] { "UserAccountName", "FirstName", "LastName", "CN", Constants.LicenseStatus }) objData.Remove(usedKey);
                            retVal += Environment.NewLine + UpdateObject(newObj, objData, updateMode, scopeMgmt);
                        }
                        else
                        {
                            retVal = @"No License Data To Continue Creting New User Object";
                        }

                        break;

                    case ObjectType.Contact:
                        // A contact is created only when a CN is supplied.
                        containsLicenseData = objData.ContainsKey("CN");
                        if (containsLicenseData)
                        {
                            rdnAttr = string.IsNullOrEmpty(rdnAttr) ? objData["CN"].ToString() : rdnAttr;
                            DirectoryEntry newObj = rootEntry.Children.Add(string.Format("CN={0}", rdnAttr), objType.ToString());
                            newObj.CommitChanges();
                            // The CN named the contact, and a contact has no account name: neither
                            // can be written as an attribute. This changes the caller's dictionary,
                            // so the keys are gone once the method returns.
                            foreach (string usedKey in new[] { "CN", "UserAccountName" }) objData.Remove(usedKey);

                            retVal = string.Format("{0} Successfully Created", objType);
                            retVal += Environment.NewLine + UpdateObject(newObj, objData, updateMode, scopeMgmt);
                        }
                        else
                        {
                            retVal = string.Format("No License Data To Continue Creting New {0} Object", objType);
                        }

                        break;
                }
            }
            catch (Exception exc)
            {
                // Only the message is returned. If the exception comes after the first
                // CommitChanges, the object already exists in the directory.
                retVal = exc.Message;
            }

            return retVal;
        }

        #endregion CreateObject

        #region UpdateObject

        /// <summary>
        /// Method To Update Active Directory Object Attributes
        /// </summary>
        /// <param name="objectDn">Dn Of Object To Be Updated</param>
        /// <param name="objData">Object Properties To Be Entered On New Object</param>
        /// <param name="updateMode">Change Broadcast Or Set Once Discarding Changes</param>
        /// <param name="scopeMgmt">Scope Management Class</param>
        /// <returns>Success or Failure with Reason</returns>
        public static string UpdateObject(string objectDn, Dictionary<string, object> objData, AttributeUpdationMode updateMode, ScopeManagement scopeMgmt)
        {
            DirectoryEntry objEntry = scopeMgmt == null ? new DirectoryEntry(string.Format("LDAP://{0}", objectDn)) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, objectDn), scopeMgmt.Username, scopeMgmt.Password);
            return UpdateObject(objEntry, objData, updateMode, scopeMgmt);
        }

        /// <summary>
        /// Method To Update Active Directory Object Attributes
        /// </summary>
        /// <param name="objEntry">Dn Of Object To Be Updated</param>
        /// <param name="objData">Object Properties To Be Entered On New Object</param>
        /// <param name="updateMode">Change Broadcast Or Set Once Discarding Changes</param>
        /// <param name="scopeMgmt">Scope Management Class</param>
        /// <returns>Success or Failure with Reason</returns>
        public static string UpdateObject(DirectoryEntry objEntry, Dictionary<string, object> objData, AttributeUpdationMode updateMode, ScopeManagement scopeMgmt)
        {
            string retVal = string.Empty;

            // For Each One Attribute In Object Try To Update It And When Done Emit To Users
            foreach (KeyValuePair<string, object> data in objData)
            {
                string internalErr = string.Empty;
                // The bool result is not used here; errors come back only through internalErr.
                UpdateAttribute(objEntry, data.Key, data.Value, updateMode, scopeMgmt, out internalErr);
                if (!string.IsNullOrWhiteSpace(internalErr))
                {
                    retVal += internalErr + Environment.NewLine;
                }
            }

            try
            {
                objEntry.CommitChanges();
            }
            catch (Exception exc)
            {
                retVal += exc.Message;
                if (updateMode == AttributeUpdationMode.SetAttributeOnceFailIfExists)
                {
                    // In SetAttributeOnceFailIfExists mode a failed final commit writes nothing,
                    // and the changes are discarded. The message is then replaced, so
                    // per-attribute errors gathered above are not returned.
                    objEntry.RefreshCache();
                    retVal = string.Format(@"If Error Comes Due To Already Existing Object Then Ignore This Error. {0}Note - {1}", Environment.NewLine, exc.Message);
                }
            }

            // The default success text is used only when no error text was gathered.
            if (string.IsNullOrWhiteSpace(retVal))
            {
                retVal = "Successfully Updated Attributes Without Any Error!";
            }

            return retVal;
        }

        #endregion UpdateObject

        #region AttributeOpsAdInteral

        /// <summary>
        /// Single Method To Update Single Attribute
        /// </summary>
        /// <param name="directoryEntry">Directory Object On Whom Attribute To Be Updated</param>
        /// <param name="attrKey">Attribute Name To Be Added/Updated</param>
        /// <param name="attrValue">Attribute Value To Be Setted</param>
        /// <param name="updateMode">Attribute Update Mode If Failure Should Revert Or Keep Partial Changes</param>
        /// <param name="scopeMgmt">Management Class For Custom Path</param>
        /// <param name="internalError">To Get Update Attribute Update Error</param>
        /// <returns>Always False</returns>
        private static bool UpdateAttribute(DirectoryEntry directoryEntry, string attrKey, object attrValue, AttributeUpdationMode updateMode, ScopeManagement scopeMgmt, out string internalError)
        {
            internalError = string.Empty;
            bool errorInSettingProp = false;
            try
            {
                bool commitReq = false;
                // Attribute names are matched case-insensitively by lower-casing the key.
                switch (attrKey.ToLower())
                {
                    case "member":
                    case "uniquemember":
                        // Each semicolon-separated piece is handled as its own entry, and a
                        // failure on one does not stop the rest. The split leaves the "Add;" and
                        // "Remove;" prefixes as pieces of their own, which set what happens to
                        // the pieces after them; a plain DN is added.
                        string[] vals = attrValue.ToString().Split(';');
                        bool removeMembers = false;
                        foreach (string strDn in vals)
                        {
                            if (strDn.Trim() == "Add" || strDn.Trim() == "Remove")
                            {
                                removeMembers = strDn.Trim() == "Remove";
                                continue;
                            }

                            string dn = strDn.Trim();
                            DirectoryEntry tempEntry = null;
                            try
                            {
                                if (removeMembers)
                                {
                                    dn = strDn.Trim().Replace("Remove;", string.Empty);
                                    tempEntry = scopeMgmt == null ? new DirectoryEntry(string.Format("LDAP://{0}", dn)) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, dn), scopeMgmt.Username, scopeMgmt.Password);
                                    // The target's distinguishedName is read from its cached
                                    // properties, so the target entry must already exist in the
                                    // directory.
                                    tempEntry.Properties["member"].Remove(directoryEntry.Properties["distinguishedName"][0].ToString());
                                }
                                else
                                {
                                    if (strDn.Trim().StartsWith("Add;"))
                                    {
                                        dn = strDn.Trim().Replace("Add;", string.Empty);
                                    }

                                    tempEntry = scopeMgmt == null ? new DirectoryEntry(string.Format("LDAP://{0}", dn)) : new DirectoryEntry(string.Format("LDAP://{0}/{1}", scopeMgmt.ConnectedDC, dn), scopeMgmt.Username, scopeMgmt.Password);
                                    tempEntry.Properties["member"].Add(directoryEntry.Properties["distinguishedName"][0].ToString());
                                }

                                // Group membership is written on the group entry and committed
                                // here, whatever the update mode, so it is not part of the
                                // target's pending changes.
                                tempEntry.CommitChanges();
                                tempEntry.Dispose();
                            }
                            catch (Exception exc)
                            {
                                internalError += exc.Message;
                            }
                        }

                        break;

                    case "initials":
                    case "userprincipalname":
                    case "useraccountcontrol":
                        commitReq = true;
                        break;

                    case "pwdlastset":
                        commitReq = true;
                        if (attrValue == null || string.IsNullOrWhiteSpace(attrValue.ToString()))
                        {
                            directoryEntry.Properties[attrKey].Value = null;
                        }

                        // A value that is not an integer falls back to 2. For example "0" gives 0
                        // and "abc" gives 2.
                        int prop = int.TryParse(attrValue.ToString(), out prop) ? prop : 2;
                        if (directoryEntry.Properties.Contains(attrKey))
                        {
                            directoryEntry.Properties[attrKey].Value = prop;
                        }
                        else
                        {
                            directoryEntry.Properties[attrKey].Add(prop);
                        }

                        break;

                    case "thumbnailphoto":
                    case "jpegphoto":
                        // An empty value leaves the photo unchanged. commitReq stays false, so the
                        // photo is written only by the final commit in UpdateObject.
                        if (attrValue == null || string.IsNullOrEmpty(attrValue.ToString()))
                        {
                            break;
                        }

                        // The literal text "_null_" clears the photo. Any other value is treated
                        // as a file path and is used only if that file exists.
                        if (attrValue.ToString() == "_null_")
                        {
                            directoryEntry.Properties[attrKey].Value = null;
                            break;
                        }
                        else if (File.Exists(attrValue.ToString()))
                        {
                            FileStream fs = new FileStream(attrValue.ToString(), FileMode.Open, FileAccess.Read);
                            int fileSize;
                            byte[] data;
                            try
                            {
                                // The cast limits photo files to int.MaxValue bytes.
                                fileSize = (int)fs.Length;
                                data = new byte[fileSize];
                                int position = 0, nBytesRead = 0;
                                // Read may return fewer bytes than asked, so the loop continues
                                // until it returns 0 or the buffer is full.
                                while ((nBytesRead = fs.Read(data, position, fileSize - position)) > 0)
                                {
                                    position += nBytesRead;
                                }
                            }
                            finally
                            {
                                // The stream is closed even if reading fails.
                                fs.Close();
                            }

                            directoryEntry.Properties[attrKey].Value = data;
                        }

                        break;

                    case "proxyaddresses":
                    case "othertelephone":
                    case "wwwhomepage":
                    case "othermobile":
                    case "otherhomephone":
                    case "otherpager":
                    case "namingcontexts":
                        {
                            commitReq = true;
                            // As for members: "Add" and "Remove" pieces set what happens to the
                            // values after them.
                            string[] val = attrValue.ToString().Split(';');
                            bool removeValues = false;
                            foreach (string strVal in val)
                            {
                                if (strVal.Trim() == "Add" || strVal.Trim() == "Remove")
                                {
                                    removeValues = strVal.Trim() == "Remove";
                                    continue;
                                }

                                string vs = strVal.Trim();
                                try
                                {
                                    if (removeValues)
                                    {
                                        vs = strVal.Trim().Replace("Remove;", string.Empty);
                                        directoryEntry.Properties[attrKey].Remove(vs);
                                    }
                                    else
                                    {
                                        if (strVal.Trim().StartsWith("Add;"))
                                        {
                                            vs = strVal.Trim().Replace("Add;", string.Empty);
                                        }

                                        directoryEntry.Properties[attrKey].Add(vs);
                                    }
                                }
                                catch (Exception exc)
                                {
                                    internalError += exc.Message;
                                }
                            }

                            break;
                        }

                    default:
                        commitReq = true;

                        // Just To Mark This Object Got Changed
                        if (attrValue == null || string.IsNullOrWhiteSpace(attrValue.ToString()))
                        {
                            directoryEntry.Properties[attrKey].Value = null;
                        }
                        else
                        {
                            // Existing values are replaced as a whole, and an absent attribute
                            // gets its first value added.
                            if (directoryEntry.Properties.Contains(attrKey))
                            {
                                directoryEntry.Properties[attrKey].Value = attrValue;
                            }
                            else
                            {
                                directoryEntry.Properties[attrKey].Add(attrValue);
                            }
                        }

                        break;
                }

                // Committing Changes
                if (commitReq && updateMode == AttributeUpdationMode.BroadcastWithFailure)
                {
                    directoryEntry.CommitChanges();
                }
            }
            catch (Exception exc)
            {
                // This replaces any messages already gathered in internalError for this attribute.
                internalError = string.Format(@"{0}({1}) {2}", attrKey, exc.Message, Environment.NewLine);
            }

            return errorInSettingProp;
        }

        #endregion AttributeOpsAdInteral
    }
}
