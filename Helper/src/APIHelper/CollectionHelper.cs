using System;
using System.Data;
using System.Windows.Forms;
using CommonLibrary;
using Helper;

namespace APIHelper
{
    public static class CollectionHelper<T>
    {
        /// <summary>The values as a table of one column, a row each.</summary>
        public static DataTable ConvertStringArrayToDataTable(string[] values)
        {
            var table = new DataTable();
            table.Columns.Add("Value", typeof(T));
            foreach (var value in values) table.Rows.Add(value);
            return table;
        }
    }

    public static class CollectionHelper<TSource, TResult>
    {
        /// <summary>The name of the directory object at the DN, as TResult; null when there is none.</summary>
        public static object GetPropertyValue(string dn)
        {
            var result = ADReportUtilNew.GetSearchResultFromDn(dn);
            return result == null || result.Properties["name"].Count == 0 ? null : Convert.ChangeType(result.Properties["name"][0], typeof(TResult));
        }
    }

    public static class ApplicationHelper
    {
        /// <summary>Gives the form's number and check boxes the values saved for them ("form.control" settings).</summary>
        public static void LoadSettings(Form form)
        {
            Load(form, form.Name);
        }

        private static void Load(Control parent, string formName)
        {
            foreach (Control control in parent.Controls)
            {
                string value = Settings.ReadString(formName + "." + control.Name);
                if (value != string.Empty && control is NumericUpDown) ((NumericUpDown)control).Value = decimal.Parse(value);
                if (value != string.Empty && control is CheckBox) ((CheckBox)control).Checked = bool.Parse(value);
                Load(control, formName);
            }
        }
    }
}
