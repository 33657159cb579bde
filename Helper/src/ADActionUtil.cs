/*
 * Carries out actions on single Active Directory objects for scheduled runs: counting objects,
 * moving, changing group membership, editing passwords and account flags, unlocking, enabling or
 * disabling, deleting, restoring deleted objects and reading account details. Methods that take a
 * ScopeManagement bind to its connected domain controller with its user name and password; with
 * null they bind without explicit credentials. Most action methods return true or false and put a
 * readable outcome in an out message, catching exceptions from the directory work rather than
 * passing them on. Methods given notifyArgs can email the object after a successful change. They
 * first fill the subject and body through ResolveMacro, then send through the lazily built
 * MailClient.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices.Protocols;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using CommonLibrary;
using GeneralLib.ADUtil;
using GeneralLib.DesktopControls;
using GeneralLib.MailUtil;
using DateTime = System.DateTime;
using GeneralLib;

namespace Helper
{
	/// <summary>
	/// SBA - ScheduleBasedActions - Helper
	/// </summary>
	public class ADActionUtil
	{
		/// <summary>
		/// SBA - Gets AD Object's Count
		/// </summary>
		/// <param name="objType"></param>
		/// <returns></returns>
		public static int GetObjectsCount(GeneralLib.DesktopControls.ObjectType objType, GeneralLib.ScopeManagement scopeMgmt)
		{
			// Stays 0 only if the search finds nothing; any bind or search failure is thrown to
			// the caller, since nothing here is caught.
			var count = 0;
			// string.Format uses the enum's ToString, so the name of the objType value, not its
			// number, goes into the filter.
			var filter = string.Format(Strings.G2u4s10p18s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objType);
			// With no scope the search starts at the current domain's root entry under the process
			// identity; otherwise it starts at the scope on the scope's domain controller with its
			// credentials. Only one attribute is requested, since only the number of hits is used.
			using (var adSearcher = new DirectorySearcher((scopeMgmt == null ? Domain.GetCurrentDomain().GetDirectoryEntry() : new System.DirectoryServices.DirectoryEntry(string.Format(Strings.G2u4s10p30s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, scopeMgmt.Scope), scopeMgmt.Username, scopeMgmt.Password)), filter,
			  new[] { Strings.G2u4s10p53s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()) }))
			{
				// A non-zero PageSize makes the search paged, so the count is not cut off at the
				// server's per-query result limit.
				adSearcher.PageSize = 1000;
				count = adSearcher.FindAll().Count;
			}
			return count;
		}
		
		/// <summary>
		/// Backing field of the MailClient property; stays null until that property is first read,
		/// then is reused by every later call that goes through the property.
		/// </summary>
		private static GeneralLib.MailUtil.MailClient _mailClient = null;

		/// <summary>
		///     SBA - Move AD Object to Specified Domain
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="destDn"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool Move(string objDn, string destDn, GeneralLib.ScopeManagement scopeMgmt, out string message)
		{
			var p_sResult = false;
			message = string.Empty;
			// The destination container and the object are opened with the same binding choice, so
			// a scoped move runs entirely on the scope's domain controller with its credentials.
			var destDirEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p6223s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), destDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p6191s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, destDn), scopeMgmt.Username, scopeMgmt.Password);
			// Constructing a DirectoryEntry does not bind yet, so a wrong DN surfaces only when
			// MoveTo runs inside the try.
			var objDirEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p6279s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p6247s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password);
			try
			{
				// MoveTo keeps the object's name and changes only its parent; any failure, such as
				// a missing object or missing rights, lands in the catch with the result still
				// false.
				objDirEntry.MoveTo(destDirEntry);
				p_sResult = true;
				// The fixed success text is set only after MoveTo returns, so message and result
				// always agree.
				message = Strings.G2u4s10p6303s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
			}
			catch (Exception ex)
			{
				message = ex.Message;
			}
			return p_sResult;
		}

		/// <summary>
		/// SBA - Send AD Object Specific E-Mails to Associated Configurations
		/// </summary>
		/// <param name="data"></param>
		/// <param name="subject"></param>
		/// <param name="content"></param>
		public static void SendMails(Dictionary<string, string> data, string subject, string content, string managedScope)
		{
			string domainDn = string.Format(Strings.G2u4s10p6337s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), managedScope);
			using (DirectoryEntry entry = new DirectoryEntry(domainDn))
			{
				// A new client is built for each call from the current mail settings, separate
				// from the cached MailClient property used by the notification paths.
				var mailClient = new MailClient(CurrentSettings.MailServerSettings.HostName,
					CurrentSettings.MailServerSettings.Port,
					CurrentSettings.MailServerSettings.LoginMailId,
					CurrentSettings.MailServerSettings.LoginPassword,
					CurrentSettings.MailServerSettings.EnableSSL);
				// Keys of data identify the objects to mail and each value is overwritten with
				// that object's outcome, so on return the dictionary doubles as a per-object
				// report. Indexing through ElementAt stays valid while values are replaced,
				// because no key is added or removed.
				for (var i = 0; i < data.Count; i++)
				{
					// The path for each object is built from its key alone, always without
					// explicit credentials.
					var eMailPath = string.Format(Strings.G2u4s10p6361s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), data.ElementAt(i).Key);
					var UserEntry = new DirectoryEntry(eMailPath);
					var result = string.Empty;
					try
					{
						// Objects without the mail attribute are not mailed and get a fixed
						// outcome text instead.
						if (UserEntry.Properties.Contains(Strings.G2u4s10p6385s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())))
						{
							var eMail = UserEntry.Properties[Strings.G2u4s10p6397s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())][0].ToString();
							mailClient.SendMail(CurrentSettings.MailServerSettings.LoginMailId, eMail, subject, content, false, out result);
							// A reply equal to the client's success text is swapped for a message
							// naming the address; any other reply is kept as the outcome.
							if (string.Equals(Strings.G2u4s10p6409s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), result))
								result = string.Format(Strings.G2u4s10p6418s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), eMail);
						}
						else
						{
							result = Strings.G2u4s10p6456s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
						}
						UserEntry.Close();
					}
					catch (Exception ex)
					{
						// A bind or send failure for one object is recorded against its key, and
						// the loop carries on with the next object.
						result = ex.Message;
					}
					data[data.ElementAt(i).Key] = result;
				}
			}
		}

		/// <summary>
		/// SBA - Join or Remove an AD Object from Group/Groups
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="groupsDn"></param>
		/// <param name="join"></param>
		/// <param name="notifyArgs"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool JoinGroup(string objDn, List<string> groupsDn, bool join, GeneralLib.ScopeManagement scopeMgmt, object[] notifyArgs, out string message)
		{
			message = string.Empty;
			bool result = true;
			// Slots read from notifyArgs are 0 for the notify switch, 1 for the attribute holding
			// the address, 3 for the subject and 4 for the body. These casts run before any try,
			// so a short array or wrong types throw to the caller.
			var exec = (bool)notifyArgs[0];
			var emailAttr = (string)notifyArgs[1];
			var subject = (string)notifyArgs[3];
			var content = (string)notifyArgs[4];

			// Groups actually changed in this call, later joined into one macro value for the
			// notification.
			var joinedList = new List<string>();
			foreach (var gDn in groupsDn)
			{
				// Blank or whitespace-only entries are skipped. A null entry throws here, outside
				// the per-group try.
				if (!string.IsNullOrEmpty(gDn.Trim()))
				{
					var groupEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p6472s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), gDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p6440s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, gDn), scopeMgmt.Username, scopeMgmt.Password);
					try
					{
						if (join)
						{
							// When the group has no value for the member attribute yet, the
							// attribute is set outright; otherwise the DN is appended to the
							// existing values.
							if (!groupEntry.Properties.Contains(Strings.G2u4s10p6496s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())))
								groupEntry.Properties[Strings.G2u4s10p6512s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = objDn;
							else
								groupEntry.Properties[Strings.G2u4s10p6528s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Add(objDn);
							// Each group is committed on its own, so a failure on one group leaves
							// the groups before it already changed.
							groupEntry.CommitChanges();
							joinedList.Add(gDn);
							message = message + string.Format(Strings.G2u4s10p6544s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), gDn, Environment.NewLine);
						}
						else
						{
							// Removal touches only groups that list the object. A group without
							// the attribute or without this DN is reported, but the result stays
							// true.
							if (groupEntry.Properties.Contains(Strings.G2u4s10p6628s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())))
							{
								if (groupEntry.Properties[Strings.G2u4s10p6644s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Contains(objDn))
								{
									groupEntry.Properties[Strings.G2u4s10p6660s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Remove(objDn);
									groupEntry.CommitChanges();
									joinedList.Add(gDn);
									message = message + string.Format(Strings.G2u4s10p6676s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), gDn, Environment.NewLine);
								}
								else
								{
									message = message + string.Format(Strings.G2u4s10p6768s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), gDn, Environment.NewLine);
								}
							}
							else
							{
								message = message + string.Format(Strings.G2u4s10p6854s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), gDn, Environment.NewLine);
							}
						}
					}
					catch (Exception ex)
					{
						// Any group that throws makes the overall result false. The loop still
						// goes through the remaining groups, and the message gathers one line per
						// group.
						message = message + string.Format(Strings.G2u4s10p6940s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), gDn, Environment.NewLine, ex.Message);
						result = false;
					}
				}
			}
			// The notification goes out only when the switch is on and at least one group changed;
			// with none changed, only a note is added.
			if (exec)
			{
				if (joinedList.Count > 0)
				{
					// The object is bound the same way as the groups, so a scoped call reads the
					// address through the scope's credentials.
					var objEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p7000s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p6968s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password);
					if (objEntry.Properties.Contains(emailAttr))
					{
						var emailId = objEntry.Properties[emailAttr][0].ToString();
						// The single entry lets the template show the changed groups, joined with
						// the separator, through the dictionary overload of ResolveMacro.
						var macroDictionary = new Dictionary<string, string>
						{
							{ Strings.G2u4s10p7024s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), string.Join(Strings.G2u4s10p7040s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), joinedList.ToArray()) }
						};
						// Macros are resolved against a fresh search result for the object, so
						// attribute tags show values read after the group changes.
						var entryResult = ADReportUtilNew.GetSearchResultFromDn(objDn);
						subject = ResolveMacro(subject, entryResult, macroDictionary);
						content = ResolveMacro(content, entryResult, macroDictionary);
						// The sender here is SenderId, whereas SendMail uses LoginMailId. The
						// client's reply is appended to the message without being checked, and the
						// return value stays as the group loop left it.
						MailClient.SendMail(CurrentSettings.MailServerSettings.SenderId, emailId, subject, content, false, out string resultClient);
						message = message + Environment.NewLine + string.Format(Strings.G2u4s10p7048s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), emailAttr, resultClient);
					}
					else
						message = message + Environment.NewLine + string.Format(Strings.G2u4s10p7170s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), emailAttr);
					objEntry.Dispose();
				}
				else
				{
					// Written when the switch is on but no group was changed, so the message tells
					// why no mail went out.
					message = message + Environment.NewLine + Strings.G2u4s10p7348s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				}
			}
			return result;
		}

		/// <summary>
		/// Built on first read from the mail settings and kept in the static field for the rest of
		/// the process, so settings edited later do not reach it.
		/// </summary>
		private static GeneralLib.MailUtil.MailClient MailClient
		{
			get
			{
				if (_mailClient == null)
				{
					_mailClient = new MailClient(CurrentSettings.MailServerSettings.HostName,
						CurrentSettings.MailServerSettings.Port,
						CurrentSettings.MailServerSettings.LoginMailId,
						CurrentSettings.MailServerSettings.LoginPassword,
						CurrentSettings.MailServerSettings.EnableSSL);
				}
				return _mailClient;
			}
		}
		/// <summary>
		/// SBA - Resolve Macro for AD Properties (Old - Method Parameters)
		/// </summary>
		/// <param name="macroVal"></param>
		/// <param name="searchResult"></param>
		/// <returns></returns>
		public static string ResolveMacro(string macroVal, SearchResult searchResult)
		{
			// Tags are found by two regex patterns, one for opening markers and one for closing
			// markers, and are paired by position: the nth start goes with the nth end. A null
			// macroVal throws on the Contains call below.
			var result = macroVal;

			if (macroVal.Contains(Strings.G2u4s10p7376s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())) && macroVal.Contains(Strings.G2u4s10p7388s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())))
			{
				var startRegex = Strings.G2u4s10p7400s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				IList<int> startIndices = new List<int>();
				var startMatches = Regex.Matches(macroVal, startRegex);
				foreach (Match match in startMatches)
				{
					startIndices.Add(match.Index);
				}
				var endRegex = Strings.G2u4s10p7408s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				IList<int> endIndices = new List<int>();
				var endMatches = Regex.Matches(macroVal, endRegex);
				foreach (Match match in endMatches)
				{
					endIndices.Add(match.Index);
				}
				// Resolution happens only when there is at least one start and the start and end
				// counts match; otherwise the text comes back unchanged. Nested or overlapping
				// tags are not told apart, because the pairing is purely by order.
				if (startIndices.Count > 0 && startIndices.Count == endIndices.Count)
				{
					var counter = 0;
					foreach (var startIndex in startIndices)
					{
						// The end index is where the closing match begins, so adding 2 takes in a
						// two-character closing marker. Example: a start of 5 and an end of 12
						// give length 12 + 2 - 5 = 9, covering characters 5 through 13.
						var tag = macroVal.Substring(startIndex, endIndices[counter] + 2 - startIndex);
						string macroData = string.Empty;
						// Only '<' and '>' characters at the two ends are removed. The inner text
						// is the name compared with the special tags, or else looked up as a
						// directory attribute.
						var strippedTag = tag.TrimStart(new[] { '<' }).TrimEnd(new[] { '>' });
						if (strippedTag == Strings.G2u4s10p7416s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))
						{
							// This special tag always resolves to empty text, so it disappears
							// from the output.
							macroData = string.Empty;
						}
						else if (strippedTag == Strings.G2u4s10p7436s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))
						{
							macroData = WindowsIdentity.GetCurrent().Name;
						}
						else if (strippedTag == Strings.G2u4s10p7450s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))
						{
							// Date and time use the current culture's short formats and the local
							// clock at the moment of resolving, so subject and body may differ if
							// resolved across a minute boundary.
							macroData = DateTime.Now.ToShortDateString();
						}
						else if (strippedTag == Strings.G2u4s10p7462s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))
						{
							macroData = DateTime.Now.ToShortTimeString();
						}
						else
						{
							// Any other name is read from the search result, and a null value
							// becomes empty text.
							macroData = (ADReportUtilNew.GetPropertyValue(searchResult, strippedTag) ?? string.Empty).ToString();
						}
						// Replace swaps every copy of the tag at once, so a repeated tag is
						// resolved on its first visit and later visits find nothing left to
						// replace.
						result = result.Replace(tag, macroData);
						counter++;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// SBA - Resolve Macro for AD Properties (New - Dictionary Support) - Please Use this for New ActionLib Functions
		/// </summary>
		/// <param name="macroVal"></param>
		/// <param name="searchResult"></param>
		/// <param name="actionData"></param>
		/// <returns></returns>
		public static string ResolveMacro(string macroVal, SearchResult searchResult, Dictionary<string, string> actionData)
		{
			// Uses the same tag scan and pairing as the two-argument overload. The difference is
			// that five tag names are taken from actionData, with empty text when the caller did
			// not supply that key.
			var result = macroVal;

			if (macroVal.Contains(Strings.G2u4s10p7474s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())) && macroVal.Contains(Strings.G2u4s10p7486s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())))
			{
				var startRegex = Strings.G2u4s10p7498s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				IList<int> startIndices = new List<int>();
				var startMatches = Regex.Matches(macroVal, startRegex);
				foreach (Match match in startMatches)
				{
					startIndices.Add(match.Index);
				}
				var endRegex = Strings.G2u4s10p7506s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				IList<int> endIndices = new List<int>();
				var endMatches = Regex.Matches(macroVal, endRegex);
				foreach (Match match in endMatches)
				{
					endIndices.Add(match.Index);
				}
				if (startIndices.Count > 0 && startIndices.Count == endIndices.Count)
				{
					var counter = 0;
					foreach (var startIndex in startIndices)
					{
						var tag = macroVal.Substring(startIndex, endIndices[counter] + 2 - startIndex);
						string macroData = string.Empty;
						var strippedTag = tag.TrimStart(new[] { '<' }).TrimEnd(new[] { '>' });
						if (strippedTag == Strings.G2u4s10p7514s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())
							|| strippedTag == Strings.G2u4s10p7534s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))
						{
							// A missing key yields empty text rather than leaving the tag in
							// place, so callers passing an empty dictionary blank these tags out.
							macroData = actionData.ContainsKey(strippedTag) ? actionData[strippedTag] : string.Empty;
						}
						else if (strippedTag == Strings.G2u4s10p7550s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())
							|| strippedTag == Strings.G2u4s10p7566s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())
							|| strippedTag == Strings.G2u4s10p7580s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))
						{
							macroData = actionData.ContainsKey(strippedTag) ? actionData[strippedTag] : string.Empty;
						}
						else if (strippedTag == Strings.G2u4s10p7596s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))
						{
							macroData = WindowsIdentity.GetCurrent().Name;
						}
						else if (strippedTag == Strings.G2u4s10p7610s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))
						{
							macroData = DateTime.Now.ToShortDateString();
						}
						else if (strippedTag == Strings.G2u4s10p7624s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))
						{
							macroData = DateTime.Now.ToShortTimeString();
						}
						else
						{
							// Names not matched above fall back to attribute lookup on the search
							// result, exactly as in the two-argument overload.
							macroData = (ADReportUtilNew.GetPropertyValue(searchResult, strippedTag) ?? string.Empty).ToString();
						}
						result = result.Replace(tag, macroData);
						counter++;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// SBA - Send a Single Mail to AD Object (Depricated - Please Use SendMails)
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="subject"></param>
		/// <param name="content"></param>
		/// <param name="scopeMgmt"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool SendMail(string objDn, string subject, string content, GeneralLib.ScopeManagement scopeMgmt, out string message)
		{
			message = string.Empty;
			var result = false;
			// Binding is deferred, so a wrong DN does not fail here but at the first property
			// access inside the try.
			var objEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p7690s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p7658s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password);
			try
			{
				// Without the mail attribute nothing is sent and the result stays false.
				if (objEntry.Properties.Contains(Strings.G2u4s10p7714s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())))
				{
					var emailId = objEntry.Properties[Strings.G2u4s10p7726s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())][0].ToString();
					// Macros use a separate search by DN, not objEntry, so a scoped call still
					// resolves attributes through GetSearchResultFromDn.
					var entryResult = ADReportUtilNew.GetSearchResultFromDn(objDn);
					subject = ResolveMacro(subject, entryResult);
					content = ResolveMacro(content, entryResult);
					// The result is whatever the client returns. Its reply text becomes the
					// message and is rewritten to name the address when it equals the success
					// text.
					result = MailClient.SendMail(CurrentSettings.MailServerSettings.LoginMailId, emailId, subject, content, false, out message);
					if (string.Equals(Strings.G2u4s10p7738s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), message))
						message = string.Format(Strings.G2u4s10p7756s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), emailId);
				}
				else
				{
					message = Strings.G2u4s10p7796s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				}
				objEntry.Close();
			}
			catch (Exception ex)
			{
				message = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// SBA - Password Change with Options
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="password"></param>
		/// <param name="notifyArgs"></param>
		/// <param name="changeOptions"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool ResetPassword(string objDn, string password, GeneralLib.ScopeManagement scopeMgmt, object[] notifyArgs, PasswordChangeOptions changeOptions, out string message)
		{
			var result = false;
			// Uses the same notifyArgs layout as JoinGroup; the casts run before the try, so bad
			// arguments throw to the caller.
			var exec = (bool)notifyArgs[0];
			var eMailAttr = (string)notifyArgs[1];
			var subject = (string)notifyArgs[3];
			var content = (string)notifyArgs[4];
			var objEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p7942s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p7910s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password);
			message = string.Empty;
			try
			{
				// Invoke runs a native method of the object with the new password as its only
				// argument. If it throws, nothing after it runs and the result stays false.
				objEntry.Invoke(Strings.G2u4s10p7966s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), new object[] { password });
				objEntry.CommitChanges();
				message = Strings.G2u4s10p7992s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				// From here on the result is true. A failure in the option step or the mail step
				// is appended to the message but does not turn the result back to false.
				result = true;
				// Option values other than the two handled here leave the account as it is.
				switch (changeOptions)
				{
					case PasswordChangeOptions.ChangeAtNextLogon:
						// Writing 0 here is committed separately from the password, so the
						// password can be set while this second commit fails.
						objEntry.Properties[Strings.G2u4s10p8020s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = 0;
						message = message + Strings.G2u4s10p8034s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
						objEntry.CommitChanges();
						break;

					case PasswordChangeOptions.NeverExpires:
						// The current flags are read and one bit is added with OR, leaving all
						// other bits alone. Example: 512 | 65536 = 66048. The cast throws if the
						// attribute holds no value.
						var userAccountControl = (int)objEntry.Properties[Strings.G2u4s10p8108s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value;
						objEntry.Properties[Strings.G2u4s10p8154s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = userAccountControl | 65536;
						message = message + Strings.G2u4s10p8248s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
						objEntry.CommitChanges();
						break;
				}
				if (exec)
				{
					if (result)
					{
						if (objEntry.Properties.Contains(eMailAttr))
						{
							var emailId = objEntry.Properties[eMailAttr][0].ToString();
							// The new password is handed to the template through the dictionary,
							// so the mail text can include it.
							var macroDictionary = new Dictionary<string, string>
							{
								{ Strings.G2u4s10p8274s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), password }
							};
							var entryResult = ADReportUtilNew.GetSearchResultFromDn(objDn);
							subject = ResolveMacro(subject, entryResult, macroDictionary);
							content = ResolveMacro(content, entryResult, macroDictionary);
							// The client's reply is appended without being checked; a failed send
							// still leaves the result true.
							MailClient.SendMail(CurrentSettings.MailServerSettings.SenderId, emailId, subject, content, false, out string resultClient);
							message = message + Environment.NewLine + string.Format(Strings.G2u4s10p8298s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), emailId, resultClient);
						}
						else
							message = message + Environment.NewLine + string.Format(Strings.G2u4s10p8576s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), eMailAttr);
					}
				}
				objEntry.Dispose();
			}
			catch (Exception ex)
			{
				// Appends rather than replaces, so a late failure keeps the earlier success text
				// ahead of the error.
				message = message + ex.Message;
			}
			return result;
		}

		/// <summary>
		/// SBA - Modify Account Options
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="notifyArgs"></param>
		/// <param name="changeOptions"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool UserPasswordChangeOptions(string objDn, GeneralLib.ScopeManagement scopeMgmt, object[] notifyArgs, PasswordChangeOptions changeOptions, out string message)
		{
			var result = false;
			var exec = (bool)notifyArgs[0];
			var eMailAttr = (string)notifyArgs[1];
			var subject = (string)notifyArgs[3];
			var content = (string)notifyArgs[4];
			var objEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p8926s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p8894s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password);
			message = string.Empty;
			try
			{
				// Only the chosen option is applied, and each case commits on its own.
				switch (changeOptions)
				{
					case PasswordChangeOptions.ChangeAtNextLogon:
						// Writes 0 to this attribute, as the matching case in ResetPassword does,
						// but without touching the password.
						objEntry.Properties[Strings.G2u4s10p8950s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = 0;
						message = message + Strings.G2u4s10p8974s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
						objEntry.CommitChanges();
						break;

					case PasswordChangeOptions.NeverExpires:
						var userAccountControl = (int)objEntry.Properties[Strings.G2u4s10p9048s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value;
						objEntry.Properties[Strings.G2u4s10p9088s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = userAccountControl | 65536;
						message = message + @"Account flag has been set to 'Password never expires'. ";
						objEntry.CommitChanges();
						break;

					case PasswordChangeOptions.CannotChange:
						var userAccountControl1 = (int)objEntry.Properties[Strings.G2u4s10p9182s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value;
						// OR with 64 adds that single bit. Example: 512 | 64 = 576.
						objEntry.Properties[Strings.G2u4s10p9222s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = userAccountControl1 | 64;
						message = message + @"Account flag has been set to 'User cannot change password'. ";
						objEntry.CommitChanges();
						break;
				}

				// The result becomes true even when changeOptions matches no case, because nothing
				// was attempted that could fail.
				result = true;
				if (exec)
				{
					if (result)
					{
						if (objEntry.Properties.Contains(eMailAttr))
						{
							var emailId = objEntry.Properties[eMailAttr][0].ToString();
							var entryResult = ADReportUtilNew.GetSearchResultFromDn(objDn);
							// Uses the two-argument ResolveMacro, since this action passes no
							// extra data to the template.
							subject = ResolveMacro(subject, entryResult);
							content = ResolveMacro(content, entryResult);
							MailClient.SendMail(CurrentSettings.MailServerSettings.SenderId, emailId, subject, content, false, out string resultClient);
							message = message + Environment.NewLine + string.Format(Strings.G2u4s10p9264s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), emailId, resultClient);
						}
						else
							message = message + Environment.NewLine + string.Format(Strings.G2u4s10p9382s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), eMailAttr);
					}
				}
				objEntry.Dispose();
			}
			catch (Exception ex)
			{
				message = message + ex.Message;
			}
			return result;
		}

		/// <summary>
		/// SBA - Unlock Locked Out Account
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="notifyArgs"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool Unlock(string objDn, GeneralLib.ScopeManagement scopeMgmt, object[] notifyArgs, out string message)
		{
			var result = false;
			var exec = (bool)notifyArgs[0];
			var eMailAttr = (string)notifyArgs[1];
			var subject = (string)notifyArgs[3];
			var content = (string)notifyArgs[4];
			var objEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p9526s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p9494s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password);
			message = string.Empty;
			try
			{
				// Writes 0 to a single attribute and commits it; no other attribute is changed.
				objEntry.Properties[Strings.G2u4s10p9550s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = 0;
				objEntry.CommitChanges();
				message = Strings.G2u4s10p9576s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				result = true;
				if (exec)
				{
					if (result)
					{
						if (objEntry.Properties.Contains(eMailAttr))
						{
							var emailId = objEntry.Properties[eMailAttr][0].ToString();
							// An empty dictionary makes the dictionary-backed tags resolve to
							// empty text.
							var macroDictionary = new Dictionary<string, string>();
							var entryResult = ADReportUtilNew.GetSearchResultFromDn(objDn);
							subject = ResolveMacro(subject, entryResult, macroDictionary);
							content = ResolveMacro(content, entryResult, macroDictionary);
							MailClient.SendMail(CurrentSettings.MailServerSettings.SenderId, emailId, subject, content, false, out string resultClient);
							message = message + Environment.NewLine + string.Format(Strings.G2u4s10p9596s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), eMailAttr, resultClient);
						}
						else
							message = message + Environment.NewLine + string.Format(Strings.G2u4s10p9714s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), eMailAttr);
					}
				}
				objEntry.Dispose();
			}
			catch (Exception ex)
			{
				// Unlike ResetPassword, this replaces the message, so a failure in the mail step
				// hides the success text while the result stays true.
				message = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// SBA - Delete AD Obect (Accounts)
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool DeleteAccounts(string objDn, bool deleteProtected, bool deleteParent, GeneralLib.ScopeManagement scopeMgmt, out string message)
		{
			var result = false;
			message = string.Empty;
			try
			{
				// The entry sits in a using block here, so it is released however the method
				// exits.
				using (var objEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p9902s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p9870s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password))
				{
					// With deleteParent the object goes with its children. Without it, an object
					// with any children is refused. Children are counted by enumerating them, which
					// queries the server.
					bool deleteEntry = deleteParent;
					if (!deleteParent)
					{
						var count = 0;
						foreach (DirectoryEntry child in objEntry.Children)
						{
							count++;
						}
						if (count > 0)
						{
							message = Strings.G2u4s10p9926s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
						}
						else
						{
							deleteEntry = true;
						}
					}
					if (deleteEntry)
					{
						// DeleteTree removes the object together with everything beneath it in one
						// request.
						objEntry.DeleteTree();
						result = true;
						message = message + Strings.G2u4s10p10058s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
					}
				}
			}
			catch (Exception ex)
			{
				// The refusal text and an exception never come together, since DeleteTree is not
				// called after a refusal; an exception from DeleteTree is appended after any
				// earlier text.
				message = message + ex.Message;
			}
			return result;
		}

		/// <summary>
		/// SBA - Set Password Change at Next Log-on
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="set"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool SetChangePasswordAtNextLogon(string objDn, bool set, GeneralLib.ScopeManagement scopeMgmt, out string message)
		{
			var result = false;
			message = string.Empty;
			var objEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p10134s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p10102s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password);
			try
			{
				// Writes 0 when set is true and -1 when it is false, both to the same attribute.
				objEntry.Properties[Strings.G2u4s10p10158s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = set == true ? 0 : (-1);
				message = set == true ? Strings.G2u4s10p10262s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()) : Strings.G2u4s10p10182s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				// The message is chosen before the commit, so when the commit throws, the catch
				// replaces it with the error.
				objEntry.CommitChanges();
				result = true;
				objEntry.Close();
				objEntry.Dispose();
			}
			catch (Exception ex)
			{
				message = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// SBA - Set Password Never Expires
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="set"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool SetPasswordNeverExpires(string objDn, bool set, GeneralLib.ScopeManagement scopeMgmt, out string message)
		{
			var result = false;
			message = string.Empty;
			var objEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p10366s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p10334s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password);
			try
			{
				// The cast to int throws when the attribute has no value, which ends in the catch
				// with the result false.
				var flag = (int)(objEntry.Properties[Strings.G2u4s10p10390s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value);
				if (set == true)
				{
					// Example: 512 | 65536 = 66048; a value that already has the bit comes back
					// unchanged.
					objEntry.Properties[Strings.G2u4s10p10408s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = flag | 65536;
					message = Strings.G2u4s10p10470s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				}
				else
				{
					// AND with the complement clears only that bit. Example: 66048 & ~65536 = 512;
					// a value without the bit comes back unchanged.
					objEntry.Properties[Strings.G2u4s10p10514s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = flag & (~65536);
					message = Strings.G2u4s10p10530s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				}
				objEntry.CommitChanges();
				result = true;
				objEntry.Close();
			}
			catch (Exception ex)
			{
				message = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// SBA - Set Random Password
		/// </summary>
		/// <param name="objDn"></param>
		/// <returns></returns>
		public static bool SetRandomPassword(string objDn, GeneralLib.ScopeManagement scopeMgmt, out string message)
		{
			var result = false;
			message = string.Empty;
			var objEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p10626s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p10594s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password);
			try
			{
				// The generated password is passed straight to the object; the caller gets only
				// the status text, not the password.
				objEntry.Invoke(Strings.G2u4s10p10670s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), new object[] { GetRandomPassword() });
				objEntry.CommitChanges();
				result = true;
				message = message + Strings.G2u4s10p10718s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
			}
			catch (Exception ex)
			{
				// The exception text is placed inside a format string rather than used bare,
				// unlike most methods here.
				message = message + string.Format(Strings.G2u4s10p10768s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), ex.Message);
			}
			return result;
		}

		/// <summary>
		/// SBA - Set/Unset Password Last Set to Current DateTime
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="set"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool PasswordLastSet(string objDn, bool set, GeneralLib.ScopeManagement scopemgmt, out string message)
		{
			var result = false;
			message = string.Empty;
			var objEntry = scopemgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p10862s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p10830s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopemgmt.ConnectedDC, objDn), scopemgmt.Username, scopemgmt.Password);
			try
			{
				// Reads the integer flags and, in the same way as SetPasswordNeverExpires, sets or
				// clears the 65536 bit before committing. Example: set false turns 66048 into 512.
				var flag = (int)(objEntry.Properties[Strings.G2u4s10p10886s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value);
				if (set == true)
				{
					objEntry.Properties[Strings.G2u4s10p10908s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = flag | 65536;
					message = Strings.G2u4s10p10972s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				}
				else
				{
					objEntry.Properties[Strings.G2u4s10p11068s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = flag & (~65536);
					message = Strings.G2u4s10p11090s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				}
				objEntry.CommitChanges();
				result = true;
				objEntry.Close();
			}
			catch (Exception ex)
			{
				message = ex.Message;
			}
			return result;
		}
		
		/// <summary>
		/// SBA - Account Expires On
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="set"></param>
		/// <param name="notifyArgs"></param>
		/// <param name="date"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool SetAccountExpiresDate(string objDn, bool set, GeneralLib.ScopeManagement scopeMgmt, object[] notifyArgs, DateTime date, out string message)
		{
			var result = false;
			var exec = (bool)notifyArgs[0];
			var eMailAttr = (string)notifyArgs[1];
			var subject = (string)notifyArgs[3];
			var content = (string)notifyArgs[4];
			message = string.Empty;
			var objEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p11610s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p11578s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password);
			try
			{
				// When set is true, 0 is written to the attribute. When it is false, the given
				// date is stored through InvokeSet, which sets a property on the native object.
				if (set)
				{
					objEntry.Properties[Strings.G2u4s10p11658s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = 0;
				}
				else
				{
					objEntry.InvokeSet(Strings.G2u4s10p11670s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), new object[] { date });
				}
				objEntry.CommitChanges();
				result = true;
				// The success text is set before the mail step, so a missing address attribute
				// only adds a line to it.
				message = Strings.G2u4s10p11716s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				if (exec)
				{
					if (result)
					{
						if (objEntry.Properties.Contains(eMailAttr))
						{
							var macroDictionary = new Dictionary<string, string>();
							var entryResult = ADReportUtilNew.GetSearchResultFromDn(objDn);
							subject = ResolveMacro(subject, entryResult, macroDictionary);
							content = ResolveMacro(content, entryResult, macroDictionary);
							var emailId = objEntry.Properties[eMailAttr][0].ToString();
							string resultClient;
							MailClient.SendMail(CurrentSettings.MailServerSettings.SenderId, emailId, subject, content, false, out resultClient);
							message = message + Environment.NewLine + string.Format(Strings.G2u4s10p11784s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), eMailAttr, resultClient);
						}
						else
							message = message + Environment.NewLine + string.Format(Strings.G2u4s10p11902s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), eMailAttr);
					}
				}
				objEntry.Close();
			}
			catch (Exception ex)
			{
				// This replaces the message, so a mail-step failure after the commit shows only
				// the error while the result stays true.
				message = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// SBA - Enable or Disable AD Object
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="enable"></param>
		/// <param name="notifyArgs"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool EnableDisableAcc(string objDn, bool enable, GeneralLib.ScopeManagement scopeMgmt, object[] notifyArgs, out string message)
		{
			var result = false;
			var exec = (bool)notifyArgs[0];
			var eMailAttr = (string)notifyArgs[1];
			var subject = (string)notifyArgs[3];
			var content = (string)notifyArgs[4];
			message = string.Empty;
			var objEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p12080s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objDn)) : new DirectoryEntry(string.Format(Strings.G2u4s10p12048s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, objDn), scopeMgmt.Username, scopeMgmt.Password);
			try
			{
				// The flags are read once and the new value is derived from them, so all other
				// bits survive.
				var userAccountControl = (int)objEntry.Properties[Strings.G2u4s10p12104s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value;
				if (enable)
				{
					// Clears the 2 bit with AND NOT. Example: 514 & ~2 = 512.
					objEntry.Properties[Strings.G2u4s10p12132s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = userAccountControl & ~2;
					message = Strings.G2u4s10p12172s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				}
				else
				{
					// Sets the 2 bit with OR. Example: 512 | 2 = 514; running it again gives the
					// same value.
					objEntry.Properties[Strings.G2u4s10p12208s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = userAccountControl | 2;
					message = Strings.G2u4s10p12236s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				}
				objEntry.CommitChanges();
				result = true;
				if (exec)
				{
					if (result)
					{
						if (objEntry.Properties.Contains(eMailAttr))
						{
							var macroDictionary = new Dictionary<string, string>();
							var entryResult = ADReportUtilNew.GetSearchResultFromDn(objDn);
							subject = ResolveMacro(subject, entryResult, macroDictionary);
							content = ResolveMacro(content, entryResult, macroDictionary);
							var emailId = objEntry.Properties[eMailAttr][0].ToString();
							string resultClient;
							MailClient.SendMail(CurrentSettings.MailServerSettings.SenderId, emailId, subject, content, false, out resultClient);
							message = message + Environment.NewLine + string.Format(Strings.G2u4s10p12278s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), eMailAttr, resultClient);
						}
						else
							message = message + Environment.NewLine + string.Format(Strings.G2u4s10p12400s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), eMailAttr);
					}
				}
				objEntry.Dispose();
			}
			catch (Exception ex)
			{
				message = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// SBA - Restore Deleted AD Objects
		/// </summary>
		/// <param name="args"></param>
		/// <param name="data"></param>
		/// <param name="objType"></param>
		/// <param name="updateMode"></param>
		/// <param name="basicOptions"></param>
		public static bool RestoreDeletedObjectByGuid(object[] args, string secondaryTarget, Dictionary<string, object> data, GeneralLib.DesktopControls.ObjectType objType, AttributeUpdationMode updateMode, object basicOptions, GeneralLib.ScopeManagement scopeMgmt, object[] notifyArgs, out string message)
		{
			var result = false;
			var exec = (bool)notifyArgs[0];
			var eMailAttr = (string)notifyArgs[1];
			var subject = (string)notifyArgs[3];
			var content = (string)notifyArgs[4];
			message = string.Empty;
			// Slot 1 of args is the deleted object's current DN, used as the modify target. Slot 2
			// is the preferred parent, slot 3 a value formatted into the new DN, and slot 4 the
			// restore option. Slot 5 is a flag that, when true, sends the object straight to
			// secondaryTarget. The casts sit outside the try, so bad arguments throw to the
			// caller.
			var objectKey = args[0].ToString();
			var objectDn = args[3].ToString();
			var newObjLoc = args[2].ToString();
			var oldObjLoc = args[1].ToString();
			var restoreOptions = (RestoreOptions)args[4];
			bool targetExists = (bool)args[5];
			try
			{
				bool isOptionSelected = false;
				// When the flag is false, the preferred parent is probed. Reading NativeObject
				// forces a bind, which throws if the path cannot be bound, and the empty catch
				// leaves the probe result false.
				if (!targetExists)
				{
					bool targetObjExistsInDomain = false;
					try
					{
						var deObj = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p12642s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), newObjLoc)) : new DirectoryEntry(string.Format(Strings.G2u4s10p12610s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, newObjLoc), scopeMgmt.Username, scopeMgmt.Password);
						var objexists = deObj.NativeObject;
						deObj.Dispose();
						targetObjExistsInDomain = true;
					}
					catch
					{ //object not exists
					}
					// If the probe fails, UPDATE_TARGET stops the restore with an explanatory
					// message and a false result, while any other option falls back to
					// secondaryTarget. A parent that binds is kept.
					if (!targetObjExistsInDomain)
					{
						if (restoreOptions == RestoreOptions.UPDATE_TARGET)
						{
							message = string.Format(Strings.G2u4s10p12666s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), newObjLoc);
							isOptionSelected = true;
						}
						else
						{
							newObjLoc = secondaryTarget;
						}
					}
				}
				else
				{
					newObjLoc = secondaryTarget;
				}

				// True only in the stop case above; then no connection is opened and the method
				// returns false with that message.
				if (!isOptionSelected)
				{
					// The new DN is assembled from a fixed piece, the slot 3 value and the chosen
					// parent.
					var target = string.Format(Strings.G2u4s10p12828s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), Strings.G2u4s10p12854s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), objectDn, newObjLoc);

					// https://msdn.microsoft.com/en-us/library/windows/desktop/ms677949(v=vs.85).aspx
					var ldapConnection = scopeMgmt == null ? new LdapConnection(new LdapDirectoryIdentifier(ServerName)) : new LdapConnection(new LdapDirectoryIdentifier(scopeMgmt.ConnectedDC), new NetworkCredential(scopeMgmt.Username, scopeMgmt.Password, scopeMgmt.DomainName));

					// Scoped restores connect to the scope's domain controller with its domain
					// credentials, while unscoped ones use ServerName under the process identity.
					// Bind runs before the protocol version is set.
					using (LdapConnection connection = ldapConnection)
					{
						connection.Bind();
						connection.SessionOptions.ProtocolVersion = 3;
						// Both modifications go in one modify request, one deleting an attribute
						// outright and the other replacing an attribute with the new DN. An LDAP
						// modify is applied as a whole, so both changes take effect or neither
						// does.
						DirectoryAttributeModification deleteIsDeleted = new DirectoryAttributeModification();
						deleteIsDeleted.Name = Strings.G2u4s10p12862s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
						deleteIsDeleted.Operation = DirectoryAttributeOperation.Delete;
						DirectoryAttributeModification updateLocation = new DirectoryAttributeModification();
						updateLocation.Name = Strings.G2u4s10p12884s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
						updateLocation.Operation = DirectoryAttributeOperation.Replace;
						updateLocation.Add(target);
						var modifyRequest = new ModifyRequest(oldObjLoc, deleteIsDeleted, updateLocation);
						// ShowDeletedControl lets the request reach an object in the deleted
						// state; without it the server would not find oldObjLoc.
						modifyRequest.Controls.Add(new ShowDeletedControl());
						try
						{
							// A failure can come back as a non-success code, whose error text is
							// appended, or as an exception recorded by the catch below.
							var modifyResponse = (ModifyResponse)connection.SendRequest(modifyRequest);
							if (modifyResponse.ResultCode == ResultCode.Success)
							{
								result = true;
								var RestoredObjEntry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p12952s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), target)) : new DirectoryEntry(string.Format(Strings.G2u4s10p12920s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, target), scopeMgmt.Username, scopeMgmt.Password);

								// The notification is sent before the password and attribute
								// updates below, so macros resolve against the restored object as
								// it was before data is applied.
								if (exec)
								{
									if (result)
									{
										if (RestoredObjEntry.Properties.Contains(eMailAttr))
										{
											var macroDictionary = new Dictionary<string, string>();
											var entryResult = ADReportUtilNew.GetSearchResultFromDn(target);
											subject = ResolveMacro(subject, entryResult, macroDictionary);
											content = ResolveMacro(content, entryResult, macroDictionary);
											var emailId = RestoredObjEntry.Properties[eMailAttr][0].ToString();
											string resultClient;
											MailClient.SendMail(CurrentSettings.MailServerSettings.SenderId, emailId, subject, content, false, out resultClient);
											message = message + Environment.NewLine + string.Format(Strings.G2u4s10p12976s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), eMailAttr, resultClient);
										}
										else
											message = message + Environment.NewLine + string.Format(Strings.G2u4s10p13098s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), eMailAttr);
									}
								}
								// The follow-up updates run only when the restored path can be
								// found again with DirectoryEntry.Exists.
								if (System.DirectoryServices.DirectoryEntry.Exists(RestoredObjEntry.Path))
								{
									if (basicOptions != null)
									{
										// When not null, basicOptions must be a
										// CreateUserBasicOptions; otherwise the cast throws, and
										// the catch records it while the result is already true.
										var basicOpts = (CreateUserBasicOptions)basicOptions;
										if (!string.IsNullOrWhiteSpace(basicOpts.Password))
										{
											// A password, the given flag value and, optionally, a
											// 0 in a third attribute are written only when a
											// non-blank password is supplied, and all are
											// committed together.
											RestoredObjEntry.Invoke(Strings.G2u4s10p13256s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), new object[] { basicOpts.Password });
											RestoredObjEntry.Properties[Strings.G2u4s10p13282s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = (int)basicOpts.UserAccountControl;
											if (basicOpts.ChangePwdAtNextLogon)
											{
												RestoredObjEntry.Properties[Strings.G2u4s10p13322s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())].Value = 0;
											}
											RestoredObjEntry.CommitChanges();
										}
									}
									// UpdateObject writes data according to updateMode, and the
									// text it returns is appended to the message.
									message = message + ADObjectCreationUtil.UpdateObject(RestoredObjEntry, data, updateMode, scopeMgmt);
								}
							}
							else
							{
								message = message + modifyResponse.ErrorMessage;
							}
						}
						catch (Exception ex)
						{
							// Errors after the modify succeeded are appended, and the result stays
							// true.
							message = message + ex.Message;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The outer catch replaces the message instead of appending to it.
				message = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// The domain controller that unscoped restores connect to. It is found through a
		/// PrincipalContext for the current domain and cached in _serverName for the rest of the
		/// process; an empty or whitespace value triggers the lookup again.
		/// </summary>
		public static string ServerName
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_serverName))
				{
					var context = new PrincipalContext(ContextType.Domain, Domain.GetCurrentDomain().Name);
					_serverName = context.ConnectedServer;
				}
				return _serverName;
			}
		}
		private static string _serverName = string.Empty;


		/// <summary>
		/// SBA - Load Object Attriute Values of AD Object to Template Dictionary Values
		/// </summary>
		/// <param name="objDn"></param>
		/// <param name="scope"></param>
		/// <param name="temp"></param>
		public static void LoadTemplateWithValues(string objDn, string scope, ADPropertiesTemplate temp, GeneralLib.ScopeManagement scopeMgmt)
		{
			// The search base is scope, bound with the scope's credentials when a ScopeManagement
			// is given.
			var entry = scopeMgmt == null ? new DirectoryEntry(string.Format(Strings.G2u4s10p13372s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scope)) : new DirectoryEntry(string.Format(Strings.G2u4s10p13340s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, scope), scopeMgmt.Username, scopeMgmt.Password);
			// objDn is escaped before it goes into the filter, so characters such as parentheses
			// or asterisks in a DN match literally and cannot change the filter's structure.
			using (var ds = new DirectorySearcher(entry, string.Format(Strings.G2u4s10p13396s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), EscapeLdapFilterValue(objDn))))
			{
				var result = ds.FindOne();
				// When no entry matches, the template values are left as they were, though Name is
				// still set below.
				if (result != null)
				{
					foreach (var tabProps in temp.AdPropertyTabs)
					{
						foreach (var AdProp in tabProps.AdPropertyParams)
						{
							// Every parameter of every tab is overwritten with whatever
							// GetPropertyValue returns for its LDAP name.
							AdProp.Value = ADReportUtilNew.GetPropertyValue(result, AdProp.LdapName);
						}
					}
				}
			}
			temp.Name = objDn;
		}

		/// <summary>
		/// Escapes the special characters of a value placed in an LDAP search filter
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string EscapeLdapFilterValue(string value)
		{
			// Null and empty input come back unchanged.
			if (string.IsNullOrEmpty(value))
				return value;
			var escaped = new StringBuilder();
			foreach (var c in value)
			{
				// Each of the five filter-special characters becomes a backslash and two hex
				// digits, and everything else is copied as is. Example: a(b)* becomes a\28b\29\2a.
				// The backslash itself is escaped too, so input that already holds \2a turns into
				// \5c2a.
				switch (c)
				{
					case '\\':
						escaped.Append(@"\5c");
						break;
					case '*':
						escaped.Append(@"\2a");
						break;
					case '(':
						escaped.Append(@"\28");
						break;
					case ')':
						escaped.Append(@"\29");
						break;
					case '\0':
						escaped.Append(@"\00");
						break;
					default:
						escaped.Append(c);
						break;
				}
			}
			return escaped.ToString();
		}

		/// <summary>
		/// SBA - Get Password and Account Details
		/// </summary>
		/// <param name="dn"></param>
		/// <returns></returns>
		public static UserPasswordAccountDetails GetUserPwdAccountDetails(string dn)
		{
			// Read-only. Builds the details from one search result, then takes the policy part
			// from the object's own policy or, failing that, from the domain defaults.
			var u = new UserPasswordAccountDetails();
			var result = ADReportUtilNew.GetSearchResultFromDn(dn);
			u.PolicyInfo = new PasswordPolicyInfo();
			// Each value is converted with ToString directly, so a null from GetPropertyValue
			// throws here, and int.Parse throws on text that is not a whole number; none of this
			// is inside the try.
			u.LastPasswordSet = ADReportUtilNew.GetPropertyValue(result, Strings.G2u4s10p13442s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())).ToString();
			u.BadPwdAttempt = ADReportUtilNew.GetPropertyValue(result, Strings.G2u4s10p13466s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())).ToString();
			var userAccountControl = int.Parse(ADReportUtilNew.GetPropertyValue(result, Strings.G2u4s10p13500s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())).ToString());
			// Convert.ToBoolean is true for any non-zero masked value. Example: flags of 66112
			// have both 65536 and 64 set, so both of those flags are true, while 66112 & 128 = 0
			// gives false.
			u.PasswordNeverExpire = Convert.ToBoolean(userAccountControl & 65536);
			u.PasswordCannontChange = Convert.ToBoolean(userAccountControl & 64);
			u.PolicyInfo.ReversibleEncryption = Convert.ToBoolean(userAccountControl & 128);
			u.BadPasswordCount = int.Parse(ADReportUtilNew.GetPropertyValue(result, Strings.G2u4s10p13540s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())).ToString());
			u.LockoutTime = ADReportUtilNew.GetPropertyValue(result, Strings.G2u4s10p13566s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())).ToString();

			var de = result.GetDirectoryEntry();
			// RefreshCache with a list loads just that attribute into the entry's cache, which the
			// lookup below reads.
			de.RefreshCache(new string[] { Strings.G2u4s10p13592s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()) });
			try
			{
				// If that attribute has no value, indexing [0] throws and the catch falls back to
				// the domain-wide values.
				var policyDn = de.Properties[Strings.G2u4s10p13630s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())][0].ToString();
				u.PolicyInfo = PasswordPolicyUtil.GetPasswordPolicyInfoFromDN(policyDn);
			}
			catch
			{
				ScopeManagement scopeMgmt = null;
				// A scope is used only when the current domain differs from the local one;
				// otherwise the current domain's root entry is read.
				var isLocalDomain = string.Equals(CurrentSettings.LocalDomainName, CurrentSettings.CurrentDomainName);
				if (!isLocalDomain)
				{
					scopeMgmt = CurrentSettings.currentScopeMgmt;
				}
				var domainDn = scopeMgmt == null ? Domain.GetCurrentDomain().GetDirectoryEntry() : new System.DirectoryServices.DirectoryEntry(string.Format(Strings.G2u4s10p13668s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), scopeMgmt.ConnectedDC, LDAPUtil.ParseDomainDnFromDN(scopeMgmt.Scope)), scopeMgmt.Username, scopeMgmt.Password);
				// Base scope reads only the domain root object itself, with a fixed filter.
				using (var ds = new DirectorySearcher(domainDn, Strings.G2u4s10p13700s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()), null, System.DirectoryServices.SearchScope.Base))
				{
					var resultPwdPolicy = ds.FindOne();
					// Each int.TryParse writes straight into its field, and a failed parse yields
					// -1, or 0 for the observation window. A value outside the int range also
					// fails and gets that default.
					u.PolicyInfo.MinPasswordAge = int.TryParse((ADReportUtilNew.GetPropertyValue(resultPwdPolicy, Strings.G2u4s10p13734s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))).ToString(), out u.PolicyInfo.MinPasswordAge) ? u.PolicyInfo.MinPasswordAge : -1;
					u.PolicyInfo.MaxPasswordAge = int.TryParse((ADReportUtilNew.GetPropertyValue(resultPwdPolicy, Strings.G2u4s10p13756s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))).ToString(), out u.PolicyInfo.MaxPasswordAge) ? u.PolicyInfo.MaxPasswordAge : -1;
					u.PolicyInfo.PasswordHistoryLength = int.TryParse((ADReportUtilNew.GetPropertyValue(resultPwdPolicy, Strings.G2u4s10p13778s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))).ToString(), out u.PolicyInfo.PasswordHistoryLength) ? u.PolicyInfo.PasswordHistoryLength : -1;
					u.PolicyInfo.LockoutDuration = int.TryParse((ADReportUtilNew.GetPropertyValue(resultPwdPolicy, Strings.G2u4s10p13814s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))).ToString(), out u.PolicyInfo.LockoutDuration) ? u.PolicyInfo.LockoutDuration : -1;
					u.PolicyInfo.LockoutObservation = int.TryParse((ADReportUtilNew.GetPropertyValue(resultPwdPolicy, Strings.G2u4s10p13848s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))).ToString(), out u.PolicyInfo.LockoutObservation) ? u.PolicyInfo.LockoutObservation : 0;
					u.PolicyInfo.LockoutThreshold = int.TryParse((ADReportUtilNew.GetPropertyValue(resultPwdPolicy, Strings.G2u4s10p13900s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))).ToString(), out u.PolicyInfo.LockoutThreshold) ? u.PolicyInfo.LockoutThreshold : -1;
					// Complexity is true only when the text equals one fixed value exactly.
					u.PolicyInfo.PasswordComplexity = ((ADReportUtilNew.GetPropertyValue(resultPwdPolicy, Strings.G2u4s10p13936s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s()))).ToString().Equals(Strings.G2u4s10p13966s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s())) ? true : false);
					// A fixed name is assigned on this fallback path, since no per-object policy
					// was read.
					u.PolicyInfo.PolicyName = Strings.G2u4s10p13972s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
				}
			}
			return u;
		}

		/// <summary>
		/// SBA - Get Random Password
		/// </summary>
		/// <returns></returns>
		private static string GetRandomPassword()
		{
			// Characters come from the four pools in charArr in turn, so a password of the minimum
			// length 8 holds two characters from each pool.
			var result = "";
			var upperChars = Strings.G2u4s10p14018s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
			var lowerChars = Strings.G2u4s10p14074s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
			var numericChars = Strings.G2u4s10p14130s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
			var specialChars = Strings.G2u4s10p14154s(navajindmvvvllnncddiebbb.DesktopControls.T.r155s10p18s());
			var charArr = new string[] { upperChars, lowerChars, numericChars, specialChars };
			// The generator is cryptographic and is released once the password is built.
			using (var random = new RNGCryptoServiceProvider())
			{
				// GetRandomNumber excludes the upper bound, so the length is 8 to 12.
				var length = GetRandomNumber(random, 8, 13);
				var modValue = 0;
				for (var index = 1; index <= length; index++)
				{
					// modValue cycles 0, 1, 2, 3; for a length of 10 the pools used are 0, 1, 2,
					// 3, 0, 1, 2, 3, 0, 1.
					if (modValue > 3)
						modValue = 0;
					result = result + charArr[modValue][GetRandomNumber(random, 1, charArr[modValue].Length)];
					modValue++;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns a random number from minValue up to but not including maxValue
		/// </summary>
		/// <param name="random"></param>
		/// <param name="minValue"></param>
		/// <param name="maxValue"></param>
		/// <returns></returns>
		private static int GetRandomNumber(RandomNumberGenerator random, int minValue, int maxValue)
		{
			// An empty or inverted range returns minValue without drawing any bytes.
			if (maxValue <= minValue)
				return minValue;
			var bytes = new byte[4];
			random.GetBytes(bytes);
			// Four bytes from the generator form an unsigned 32-bit value, which is reduced modulo
			// the range width and shifted by minValue. Example: min 8, max 13 and value 1234567
			// give 1234567 % 5 = 2, so the result is 10.
			var value = BitConverter.ToUInt32(bytes, 0);
			return minValue + (int)(value % (uint)(maxValue - minValue));
		}
	}
}
