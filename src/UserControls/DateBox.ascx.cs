using System;
using System.Web.UI;

/// <summary>
/// A date box. Its text is the date as dd/MM/yyyy.
/// </summary>
public partial class UserControls_DateBox : UserControl
{
    public string Text
    {
        get { return txtDate.Text; }
        set { txtDate.Text = value; }
    }

    /// <summary>
    /// "Y" shows today's date in the box.
    /// </summary>
    public string TodayDate
    {
        set
        {
            if (value == "Y")
                txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        }
    }
}
