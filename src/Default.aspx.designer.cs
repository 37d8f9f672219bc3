//------------------------------------------------------------------------------
// Элементы страницы Default.aspx, которые использует код
//------------------------------------------------------------------------------

public partial class _Default
{
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList2;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList3;
    protected global::System.Web.UI.WebControls.Panel Panel3;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.GridView GridView2;
    protected global::System.Web.UI.WebControls.GridView GridView3;
    protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource2;
    protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource3;
    protected global::System.Web.UI.WebControls.Panel Panel4;
    protected global::System.Web.UI.WebControls.Panel Panel5;
    protected global::System.Web.UI.WebControls.Panel Panel6;
}
