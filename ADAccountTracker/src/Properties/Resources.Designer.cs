using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace ADAccountTracker.Properties
{
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (ReferenceEquals(resourceMan, null))
				{
					resourceMan = new ResourceManager("ADAccountTracker.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static Bitmap accountaboutexpire
		{
			get { return (Bitmap)ResourceManager.GetObject("accountaboutexpire", resourceCulture); }
		}

		internal static Bitmap accountexpired
		{
			get { return (Bitmap)ResourceManager.GetObject("accountexpired", resourceCulture); }
		}

		internal static Bitmap adiatlogo
		{
			get { return (Bitmap)ResourceManager.GetObject("adiatlogo", resourceCulture); }
		}

		internal static Bitmap columns
		{
			get { return (Bitmap)ResourceManager.GetObject("columns", resourceCulture); }
		}

		internal static Bitmap config
		{
			get { return (Bitmap)ResourceManager.GetObject("config", resourceCulture); }
		}

		internal static Bitmap csv
		{
			get { return (Bitmap)ResourceManager.GetObject("csv", resourceCulture); }
		}

		internal static Bitmap Delete
		{
			get { return (Bitmap)ResourceManager.GetObject("Delete", resourceCulture); }
		}

		internal static Bitmap DeleteComputer
		{
			get { return (Bitmap)ResourceManager.GetObject("DeleteComputer", resourceCulture); }
		}

		internal static Bitmap deletedcomputers
		{
			get { return (Bitmap)ResourceManager.GetObject("deletedcomputers", resourceCulture); }
		}

		internal static Bitmap deletedusers
		{
			get { return (Bitmap)ResourceManager.GetObject("deletedusers", resourceCulture); }
		}

		internal static Bitmap DeleteUser
		{
			get { return (Bitmap)ResourceManager.GetObject("DeleteUser", resourceCulture); }
		}

		internal static Bitmap DisableComputer
		{
			get { return (Bitmap)ResourceManager.GetObject("DisableComputer", resourceCulture); }
		}

		internal static Bitmap disabledcomputers
		{
			get { return (Bitmap)ResourceManager.GetObject("disabledcomputers", resourceCulture); }
		}

		internal static Bitmap disabledusers
		{
			get { return (Bitmap)ResourceManager.GetObject("disabledusers", resourceCulture); }
		}

		internal static Bitmap DisableUser
		{
			get { return (Bitmap)ResourceManager.GetObject("DisableUser", resourceCulture); }
		}

		internal static Bitmap domaingray
		{
			get { return (Bitmap)ResourceManager.GetObject("domaingray", resourceCulture); }
		}

		internal static Bitmap domaingrayhover
		{
			get { return (Bitmap)ResourceManager.GetObject("domaingrayhover", resourceCulture); }
		}

		internal static Bitmap down
		{
			get { return (Bitmap)ResourceManager.GetObject("down", resourceCulture); }
		}

		internal static Bitmap edit
		{
			get { return (Bitmap)ResourceManager.GetObject("edit", resourceCulture); }
		}

		internal static Bitmap EnableComputer
		{
			get { return (Bitmap)ResourceManager.GetObject("EnableComputer", resourceCulture); }
		}

		internal static Bitmap EnableUser
		{
			get { return (Bitmap)ResourceManager.GetObject("EnableUser", resourceCulture); }
		}

		internal static Bitmap excel
		{
			get { return (Bitmap)ResourceManager.GetObject("excel", resourceCulture); }
		}

		internal static Bitmap ExpirePasswordUser
		{
			get { return (Bitmap)ResourceManager.GetObject("ExpirePasswordUser", resourceCulture); }
		}

		internal static Bitmap ExtendUser
		{
			get { return (Bitmap)ResourceManager.GetObject("ExtendUser", resourceCulture); }
		}

		internal static Bitmap help
		{
			get { return (Bitmap)ResourceManager.GetObject("help", resourceCulture); }
		}

		internal static Bitmap home
		{
			get { return (Bitmap)ResourceManager.GetObject("home", resourceCulture); }
		}

		internal static Bitmap html
		{
			get { return (Bitmap)ResourceManager.GetObject("html", resourceCulture); }
		}

		internal static Bitmap inactivecomputers
		{
			get { return (Bitmap)ResourceManager.GetObject("inactivecomputers", resourceCulture); }
		}

		internal static Bitmap inactiveusers
		{
			get { return (Bitmap)ResourceManager.GetObject("inactiveusers", resourceCulture); }
		}

		internal static Bitmap infomation
		{
			get { return (Bitmap)ResourceManager.GetObject("infomation", resourceCulture); }
		}

		internal static Bitmap JoinUser
		{
			get { return (Bitmap)ResourceManager.GetObject("JoinUser", resourceCulture); }
		}

		internal static Bitmap license
		{
			get { return (Bitmap)ResourceManager.GetObject("license", resourceCulture); }
		}

		internal static Bitmap locked
		{
			get { return (Bitmap)ResourceManager.GetObject("locked", resourceCulture); }
		}

		internal static Bitmap mailsettinggray
		{
			get { return (Bitmap)ResourceManager.GetObject("mailsettinggray", resourceCulture); }
		}

		internal static Bitmap mailsettinggrayhover
		{
			get { return (Bitmap)ResourceManager.GetObject("mailsettinggrayhover", resourceCulture); }
		}

		internal static Bitmap mgmt
		{
			get { return (Bitmap)ResourceManager.GetObject("mgmt", resourceCulture); }
		}

		internal static Bitmap MoveUser
		{
			get { return (Bitmap)ResourceManager.GetObject("MoveUser", resourceCulture); }
		}

		internal static Bitmap neverloggedon
		{
			get { return (Bitmap)ResourceManager.GetObject("neverloggedon", resourceCulture); }
		}

		internal static Bitmap noimage
		{
			get { return (Bitmap)ResourceManager.GetObject("noimage", resourceCulture); }
		}

		internal static Bitmap passwordaboutexpire
		{
			get { return (Bitmap)ResourceManager.GetObject("passwordaboutexpire", resourceCulture); }
		}

		internal static Bitmap passwordexpired
		{
			get { return (Bitmap)ResourceManager.GetObject("passwordexpired", resourceCulture); }
		}

		internal static Bitmap PasswordOptionUser
		{
			get { return (Bitmap)ResourceManager.GetObject("PasswordOptionUser", resourceCulture); }
		}

		internal static Bitmap pdf
		{
			get { return (Bitmap)ResourceManager.GetObject("pdf", resourceCulture); }
		}

		internal static Bitmap PropertiesUser
		{
			get { return (Bitmap)ResourceManager.GetObject("PropertiesUser", resourceCulture); }
		}

		internal static Bitmap refresh
		{
			get { return (Bitmap)ResourceManager.GetObject("refresh", resourceCulture); }
		}

		internal static Bitmap reportgray
		{
			get { return (Bitmap)ResourceManager.GetObject("reportgray", resourceCulture); }
		}

		internal static Bitmap reportgrayhover
		{
			get { return (Bitmap)ResourceManager.GetObject("reportgrayhover", resourceCulture); }
		}

		internal static Bitmap ResetUser
		{
			get { return (Bitmap)ResourceManager.GetObject("ResetUser", resourceCulture); }
		}

		internal static Bitmap RestoreComputer
		{
			get { return (Bitmap)ResourceManager.GetObject("RestoreComputer", resourceCulture); }
		}

		internal static Bitmap RestoreUser
		{
			get { return (Bitmap)ResourceManager.GetObject("RestoreUser", resourceCulture); }
		}

		internal static Bitmap run
		{
			get { return (Bitmap)ResourceManager.GetObject("run", resourceCulture); }
		}

		internal static Bitmap sales
		{
			get { return (Bitmap)ResourceManager.GetObject("sales", resourceCulture); }
		}

		internal static Bitmap save
		{
			get { return (Bitmap)ResourceManager.GetObject("save", resourceCulture); }
		}

		internal static Bitmap schealramgray
		{
			get { return (Bitmap)ResourceManager.GetObject("schealramgray", resourceCulture); }
		}

		internal static Bitmap schealramgrayhover
		{
			get { return (Bitmap)ResourceManager.GetObject("schealramgrayhover", resourceCulture); }
		}

		internal static Bitmap schecleanupgray
		{
			get { return (Bitmap)ResourceManager.GetObject("schecleanupgray", resourceCulture); }
		}

		internal static Bitmap schecleanupgrayhover
		{
			get { return (Bitmap)ResourceManager.GetObject("schecleanupgrayhover", resourceCulture); }
		}

		internal static Bitmap schedule
		{
			get { return (Bitmap)ResourceManager.GetObject("schedule", resourceCulture); }
		}

		internal static Bitmap schereportgray
		{
			get { return (Bitmap)ResourceManager.GetObject("schereportgray", resourceCulture); }
		}

		internal static Bitmap schereportgrayhover
		{
			get { return (Bitmap)ResourceManager.GetObject("schereportgrayhover", resourceCulture); }
		}

		internal static Bitmap search
		{
			get { return (Bitmap)ResourceManager.GetObject("search", resourceCulture); }
		}

		internal static Bitmap searchclear
		{
			get { return (Bitmap)ResourceManager.GetObject("searchclear", resourceCulture); }
		}

		internal static Bitmap SendMailUser
		{
			get { return (Bitmap)ResourceManager.GetObject("SendMailUser", resourceCulture); }
		}

		internal static Bitmap settings
		{
			get { return (Bitmap)ResourceManager.GetObject("settings", resourceCulture); }
		}

		internal static Bitmap startup
		{
			get { return (Bitmap)ResourceManager.GetObject("startup", resourceCulture); }
		}

		internal static Bitmap support
		{
			get { return (Bitmap)ResourceManager.GetObject("support", resourceCulture); }
		}

		internal static Bitmap TableEnlargedView
		{
			get { return (Bitmap)ResourceManager.GetObject("TableEnlargedView", resourceCulture); }
		}

		internal static Bitmap TableFullView
		{
			get { return (Bitmap)ResourceManager.GetObject("TableFullView", resourceCulture); }
		}

		internal static Bitmap ThemeBlue
		{
			get { return (Bitmap)ResourceManager.GetObject("ThemeBlue", resourceCulture); }
		}

		internal static Bitmap ThemeGray
		{
			get { return (Bitmap)ResourceManager.GetObject("ThemeGray", resourceCulture); }
		}

		internal static Bitmap ThemeGreen
		{
			get { return (Bitmap)ResourceManager.GetObject("ThemeGreen", resourceCulture); }
		}

		internal static Bitmap ThemeRed
		{
			get { return (Bitmap)ResourceManager.GetObject("ThemeRed", resourceCulture); }
		}

		internal static Bitmap UnjoinUser
		{
			get { return (Bitmap)ResourceManager.GetObject("UnjoinUser", resourceCulture); }
		}

		internal static Bitmap UnlockUser
		{
			get { return (Bitmap)ResourceManager.GetObject("UnlockUser", resourceCulture); }
		}

		internal static Bitmap up
		{
			get { return (Bitmap)ResourceManager.GetObject("up", resourceCulture); }
		}

		internal static Bitmap user
		{
			get { return (Bitmap)ResourceManager.GetObject("user", resourceCulture); }
		}

		internal static Bitmap wait
		{
			get { return (Bitmap)ResourceManager.GetObject("wait", resourceCulture); }
		}

		internal static Bitmap word
		{
			get { return (Bitmap)ResourceManager.GetObject("word", resourceCulture); }
		}

		internal static Bitmap ProcessingImage
		{
			get { return (Bitmap)ResourceManager.GetObject("ProcessingImage", resourceCulture); }
		}

		internal static Bitmap Inactive_User
		{
			get { return (Bitmap)ResourceManager.GetObject("Inactive_User", resourceCulture); }
		}

		internal static Bitmap Inactive_User48
		{
			get { return (Bitmap)ResourceManager.GetObject("Inactive_User48", resourceCulture); }
		}

		internal static Bitmap Lock1
		{
			get { return (Bitmap)ResourceManager.GetObject("Lock1", resourceCulture); }
		}

		internal static Bitmap Inactive_PC48
		{
			get { return (Bitmap)ResourceManager.GetObject("Inactive_PC48", resourceCulture); }
		}

		internal static Bitmap SupportTeam
		{
			get { return (Bitmap)ResourceManager.GetObject("SupportTeam", resourceCulture); }
		}

		internal static Bitmap SalesTeam
		{
			get { return (Bitmap)ResourceManager.GetObject("SalesTeam", resourceCulture); }
		}

		internal static Bitmap btnSmMedRed
		{
			get { return (Bitmap)ResourceManager.GetObject("btnSmMedRed", resourceCulture); }
		}

		internal static Bitmap btnSmMedRed_H
		{
			get { return (Bitmap)ResourceManager.GetObject("btnSmMedRed_H", resourceCulture); }
		}

		internal static Bitmap btnSmMedRed_D
		{
			get { return (Bitmap)ResourceManager.GetObject("btnSmMedRed_D", resourceCulture); }
		}

		internal static Bitmap btnSmMedRed_DN
		{
			get { return (Bitmap)ResourceManager.GetObject("btnSmMedRed_DN", resourceCulture); }
		}

		internal static Icon ASNTool
		{
			get { return (Icon)ResourceManager.GetObject("ASNTool", resourceCulture); }
		}
	}
}
