/*
 * Dialog that edits a SQL Server connection string through a property grid over a
 * SqlConnectionStringBuilder. Its two buttons close it with a true or false dialog result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlClient;

namespace BakalariAddin
{
  public partial class ConnectionStringEditor : Window
  {
    public string ConnectionString
    {
      // Null when the grid holds no builder, as it does before the setter first runs.
      get { return (PropertyGrid.SelectedObject as SqlConnectionStringBuilder)?.ConnectionString; }
      set
      {
        SqlConnectionStringBuilder v;
        // Text the builder cannot parse gives an empty builder, so the editor opens blank instead
        // of throwing.
        try { v = new SqlConnectionStringBuilder(value); }
        catch (System.Exception) { v = new SqlConnectionStringBuilder(); }
        PropertyGrid.SelectedObject = v;
      }
    }

    public ConnectionStringEditor()
    {
      InitializeComponent();
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = true;
      Close();
    }

    private void Button_Click_1(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
      Close();
    }
  }
}
