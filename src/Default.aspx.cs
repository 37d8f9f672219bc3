/*
 * Builds a page that shows three grids of records (tables vx, ish and vnu) for one chosen
 * organization, filtered by the current user's access. On the first request the page binds
 * DropDownList2 and runs a selection handler. When DropDownList2 changes, the handler reads the
 * user's login9 row (keyed by Session["usverr"]) and the rekv row for the chosen name, and stores
 * the results in session keys. It then sets the SelectCommand of SqlDataSource1–3 from the
 * DropDownList3 status filter and one of three access tiers, and rebinds GridView1–3. Session
 * values and the commands must be set before the grids bind, because binding runs the commands.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Npgsql;
using System.Web.Configuration;
using System.Text;
using System.Data;
using System.Net.NetworkInformation;


public partial class _Default : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request but does its work only on the first one; on postbacks the lists and
    /// grids keep their state and changes arrive through the selection handlers instead.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // при первом открытии заполняем список организаций и задаём запросы таблиц для пользователя
        if (!IsPostBack)
        {
            // Binds the list before anything reads it, so DropDownList2.SelectedValue holds the
            // first bound item instead of being empty.
            DropDownList2.DataBind();
            // Passes the Page_Load sender and event args straight on. The handler named here is
            // DropDownList1's, not DropDownList2_SelectedIndexChanged below, so the grid queries
            // in that method are not built by this call.
            DropDownList1_SelectedIndexChanged(sender, e);
        }
    }

    // строка подключения из web.config
    protected string GetConnectionStringByName(string name)
    {
        // The indexer looks the name up in the connectionStrings section. An unknown name gives
        // null, and reading ConnectionString from it then throws NullReferenceException.
        return WebConfigurationManager.ConnectionStrings[name].ConnectionString;
    }

    // исполнитель ли пользователь (login9.ispol), нет строки - нет
    protected bool IspolYes
    {
        // Opens a new connection and runs a query on every read, so each evaluation costs one
        // round trip. In DropDownList2_SelectedIndexChanged it is read only after VivYes is true,
        // because it sits in an else-if after the VivYes check.
        get
        {
            // The using block disposes the connection on return and on exception, so the return
            // inside it still releases the connection.
            using (NpgsqlConnection connection = new NpgsqlConnection(GetConnectionStringByName("DefaultConnection")))
            {
                // The parameter is matched against the text column, the same key
                // DropDownList2_SelectedIndexChanged uses for its first login9 lookup, so both
                // read the same user row.
                NpgsqlCommand IspolSql = new NpgsqlCommand("SELECT ispol FROM login9 where text = @usverr;", connection);
                IspolSql.Parameters.AddWithValue("@usverr", Convert.ToString(Session["usverr"]));
                connection.Open();
                // ExecuteScalar returns the first column of the first row, or null when nothing
                // matches. Convert.ToBoolean(null) gives false, so an unknown user falls into the
                // narrowest tier of the branches that test this property.
                return Convert.ToBoolean(IspolSql.ExecuteScalar());
            }
        }
    }

    /// <summary>
    /// Recomputes the user's organization and rights, stores them in session, chooses the SQL for
    /// all three data sources, and rebinds the grids. Reader and query order matter: all three
    /// readers share one connection, and each must be closed before the next command runs.
    /// </summary>
    protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Resets four session keys on every organization change, so values left over from the
        // previous organization do not carry into the new one.
        Session["pepe"] = 0;
        Session["serr"] = "";
        Session["sese"] = "";
        Session["dese"] = 1;


        // Fallback key for the second login9 query. If the user has no login9 row, this text is
        // sent as @ord, and Session["aad"] is set only if some row happens to match it.
        string ord = "не задан";
        // Starts as true, so when the user has no login9 row the filter never takes the
        // unrestricted VivYes == false branch; the choice then falls to IspolYes.
        bool VivYes = true;
        // Defaults to decimal 1 (the m suffix keeps it a decimal, matching GetDecimal later), so
        // Session["baas"] holds a value even when rekv has no row for the chosen name.
        Session["baas"] = 1m;

        


        
        // The connection covers the three lookup queries only; the data sources and grids bound
        // later do not use it.
        using (NpgsqlConnection connection = new NpgsqlConnection(GetConnectionStringByName("DefaultConnection")))
        {
            // There is no catch block. An exception in a lookup or in a reader Get call leaves the
            // method before the DataBind calls and the final session writes, so the grids keep
            // their previous commands and data.
            try 
            {
                
                //определяем организацию и права
                NpgsqlCommand Received2Sql = new NpgsqlCommand("SELECT parent, viv FROM login9 where text = @usverr;", connection);
                // Convert.ToString turns a missing session value (null) into an empty string, so
                // the query runs with '' and finds no row instead of failing.
                Received2Sql.Parameters.AddWithValue("@usverr", Convert.ToString(Session["usverr"]));
                connection.Open();
                // The reader stays open until Close is called below. Npgsql allows only one active
                // reader per connection, so the next ExecuteReader would fail if that Close were
                // skipped.
                NpgsqlDataReader reader2 = Received2Sql.ExecuteReader();

                // HasRows only chooses between the read loop and the console message; the defaults
                // set above stay in force when there are no rows.
                if (reader2.HasRows) // если есть данные
                {
                    while (reader2.Read())   // построчно считываем данные 
                    {
                        Console.WriteLine($"{reader2.GetString(0)}\t{reader2.GetBoolean(1)}");
                        // With several matching rows the loop overwrites these values, so the last
                        // row read wins. GetString and GetBoolean throw on a NULL column, and the
                        // exception ends the method through the finally block.
                        Session["aab"] = reader2.GetString(0);
                        ord = reader2.GetString(0);
                        // The local copy drives the branch choice in this method, while
                        // Session["vivas"] keeps the same flag for later requests.
                        VivYes = reader2.GetBoolean(1);
                        Session["vivas"] = reader2.GetBoolean(1);
                    }
                }

                else
                {
                    Console.WriteLine("No rows found.");

                }

                // Must run before the reader variable is reused for the next command on the same
                // connection.
                reader2.Close();
                // Looks up rows whose key equals the parent value found above and whose own parent
                // is the literal '0_', and takes their text. For example, a user row with parent
                // 'X' leads to the row with key 'X' and parent '0_'. That text becomes
                // Session["aad"].
                Received2Sql = new NpgsqlCommand("SELECT text, parent FROM login9 where key = @ord and parent = '0_' ;", connection);
                Received2Sql.Parameters.AddWithValue("@ord", ord);
                reader2 = Received2Sql.ExecuteReader();

                // When nothing matches, Session["aad"] is not written, so it keeps whatever value
                // an earlier request stored.
                if (reader2.HasRows) // если есть данные
                {
                    while (reader2.Read())   // построчно считываем данные 
                    {
                        Console.WriteLine($"{reader2.GetString(0)}\t{reader2.GetString(1)}");
                        // Last matching row wins, as in the first loop.
                        Session["aad"] = reader2.GetString(0);
                    }
                }

                else
                {
                    Console.WriteLine("No rows found.");

                }

                // Closed before the rekv query for the same single-reader reason.
                reader2.Close();
               




                // Maps the selected DropDownList2 value (matched against rekv.naim) to the numeric
                // nn, which becomes Session["baas"].
                NpgsqlCommand ReceivedSql = new NpgsqlCommand("SELECT nn FROM rekv where naim=@naim;", connection);
                // SelectedValue is the value of the selected list item. After the first-request
                // bind in Page_Load it is the first bound item, and it is an empty string only if
                // the list has no items.
                ReceivedSql.Parameters.AddWithValue("@naim", DropDownList2.SelectedValue);
                reader2 = ReceivedSql.ExecuteReader();

                if (reader2.HasRows) // если есть данные
                {
                    while (reader2.Read())   // построчно считываем данные
                    {
                        Console.WriteLine($"{reader2.GetDecimal(0)}");

                        // GetDecimal requires nn to read as a numeric value and throws on NULL. If
                        // there are several rows, the last one read is kept; with none, the 1m
                        // default remains.
                        Session["baas"] = reader2.GetDecimal(0);

                    }
                }
                else
                {
                    Console.WriteLine("No rows found.");

                }
                // Closes the last reader before the connection is closed on the next line.
                reader2.Close();
                // The lookups are finished here. Everything below only assigns command text and
                // does not use this connection.
                connection.Close();


                // The four filter checks are separate ifs, not an else-if chain. Only one can
                // match a given value, and a value matching none leaves the data sources with
                // their previous SelectCommand. Within each filter there are three tiers: VivYes
                // false shows all organization rows; otherwise IspolYes false limits rows to the
                // user in pop1–pop5; otherwise wider per-table ownership columns are added.
                if (DropDownList3.SelectedValue == "Все")
                {


                    // VivYes false comes from login9.viv for this user. It is the only tier with
                    // no per-user condition: every row with org = @bassa is returned.
                    if (VivYes == false)
                    {


                        // Every query adds derived columns. datt is datt0 parsed as 'DD.MM.YYYY',
                        // and an empty datt0 becomes the 01.01.1900 sentinel so the column is
                        // always a date. nmm is nmestonah as a number if it contains any digit 0–9
                        // and 0 otherwise; for example '125' gives 125, and text with no digit
                        // gives 0. @bassa, @uusa and @adda are named parameters that this method
                        // never gives values to.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE org= @bassa ORDER BY nom DESC";




                        // The ish version of the same shape. It derives dsk from dsk0 where vx
                        // derives dkk from dkk0, and it sorts by nomis descending instead of nom.
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE org= @bassa ORDER BY nomis DESC";


                        // vnu has the same column layout as ish here: datt, dsk and nmm are
                        // derived, and rows are newest-first by nomis.
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE org= @bassa ORDER BY nomis DESC";
                    }
                    else if (IspolYes == false)
                    {
                        // Middle tier: a row is shown only when one of pop1–pop5 equals @uusa or
                        // @adda, in addition to the organization match. The parentheses keep the
                        // OR group from escaping the org condition.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nom DESC";




                        // Same five-column pop test as for vx, applied to ish and ordered by
                        // nomis.
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";


                        // Same pop test for vnu; in this tier the three tables differ only in
                        // their derived date column and sort column.
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                    }
                    else
                    {
                        // Widest tier, reached when VivYes and IspolYes are both true. Besides
                        // pop1–pop5, it matches @uusa as a whole entry in the comma lists otvall
                        // to otvall3, and in Pol or Dop6. For example, otvall 'A, B' becomes ', A,
                        // B,' and @uusa 'B' becomes ', B,', which is found. 'Bo' against 'Bob, C'
                        // is not found. The list must be separated by a comma and a space, because
                        // 'A,B' gives ', A,B,', where ', B,' does not occur.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or Pol= @uusa or Dop6= @uusa) ORDER BY nom DESC";




                        // For ish the widest tier adds only Otprav and Ispol equal to @uusa; the
                        // otvall list matching is not used for this table.
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";


                        // For vnu the widest tier combines the otvall list matching with equality
                        // on poluch, Otprav and Ispol, which makes it the broadest condition of
                        // the three tables.
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or poluch= @uusa or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                    }
                }



                // The not-executed filter tests a different empty text column per table: dsnk0 for
                // vx and datisp0 for ish and vnu. Only an empty string counts, because a NULL
                // value fails both = '' and <> ''.
                if (DropDownList3.SelectedValue == "Не исполненные")
                {


                    // Same tier order as the other filters: all organization rows first, then the
                    // pop match, then the widest ownership match.
                    if (VivYes == false)
                    {


                        // Adds dsnk0 = '' in front of the organization test; the rest of the vx
                        // query matches the unrestricted one above.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0='' and org= @bassa ORDER BY nom DESC";




                        // For ish the same state is datisp0 = ''. The order is newest-first by
                        // nomis.
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0='' and org= @bassa ORDER BY nomis DESC";


                        // vnu uses datisp0 = '' like ish.
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0='' and org= @bassa ORDER BY nomis DESC";
                    }
                    else if (IspolYes == false)
                    {
                        // The empty-column condition and the pop1–pop5 match are joined with AND,
                        // so a row must satisfy both.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nom DESC";
                        // ish with datisp0 = '' and the pop match.
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                        // vnu with datisp0 = '' and the pop match.
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                    }
                    else
                    {
                        // Widest vx condition (pop, otvall lists, Pol, Dop6) limited to rows with
                        // an empty dsnk0.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or Pol= @uusa or Dop6= @uusa) ORDER BY nom DESC";
                        // Widest ish condition (pop, Otprav, Ispol) limited to rows with an empty
                        // datisp0.
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                        // Widest vnu condition (pop, otvall lists, poluch, Otprav, Ispol) limited
                        // to rows with an empty datisp0.
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or poluch= @uusa or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                    }
                }


                // This filter tests a boolean column: ktr for vx and kon for ish and vnu. Rows
                // where the column is false or NULL are excluded, because = TRUE is not true for
                // either.
                if (DropDownList3.SelectedValue == "На контроле")
                {


                    if (VivYes == false)
                    {


                        // vx rows of the organization whose ktr is true, with no per-user
                        // condition.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE ktr=TRUE and org= @bassa ORDER BY nom DESC";




                        // ish uses kon instead of ktr for the same check.
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE kon=TRUE and org= @bassa ORDER BY nomis DESC";


                        // vnu also uses kon.
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE kon=TRUE and org= @bassa ORDER BY nomis DESC";
                    }
                    else if (IspolYes == false)
                    {
                        // ktr and the pop match must both hold for a vx row to appear.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE ktr=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nom DESC";
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE kon=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE kon=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                    }
                    else
                    {
                        // Widest vx ownership match combined with ktr = TRUE.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE ktr=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or Pol= @uusa or Dop6= @uusa) ORDER BY nom DESC";
                        // Widest ish ownership match combined with kon = TRUE.
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE kon=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                        // Widest vnu ownership match combined with kon = TRUE.
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE kon=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or poluch= @uusa or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                    }
                }




                // The mirror of the not-executed filter: a non-empty dsnk0 or datisp0 selects the
                // row. Together the two filters cover every row whose column is not NULL.
                if (DropDownList3.SelectedValue == "Исполненные")
                {


                    if (VivYes == false)
                    {


                        // vx rows with a non-empty dsnk0, with no per-user condition.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0<>'' and org= @bassa ORDER BY nom DESC";




                        // ish rows with a non-empty datisp0.
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0<>'' and org= @bassa ORDER BY nomis DESC";


                        // vnu rows with a non-empty datisp0.
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0<>'' and org= @bassa ORDER BY nomis DESC";
                    }
                    else if (IspolYes == false)
                    {
                        // The pop match is applied to vx rows with a non-empty dsnk0.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nom DESC";
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                    }
                    else
                    {
                        // Widest vx ownership match over rows with a non-empty dsnk0.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or Pol= @uusa or Dop6= @uusa) ORDER BY nom DESC";
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                        // Widest vnu ownership match over rows with a non-empty datisp0; this is
                        // the last branch of the filter choice.
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or poluch= @uusa or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                    }
                }

            }

            finally
            {
                // закрываем подключение
                if (connection != null)
                    connection.Dispose();
            }


            // DataBind makes each grid run its data source's current SelectCommand. That is why
            // all three commands are assigned before these calls; binding earlier would show the
            // previous organization's rows.
            GridView1.DataBind();
            GridView2.DataBind();
            GridView3.DataBind();
            // Written only after a successful run, because an exception above skips these lines.
            // Session["organ"] marks that an organization has been chosen.
            Session["organ"] = "Yes";
            // Keeps the chosen DropDownList2 value for later requests, next to Session["baas"],
            // the rekv number derived from it.
            Session["orgaa"] = DropDownList2.SelectedValue;
        }
    }
}
