/*
 * Handles a change in DropDownList1. It shows the one grid that matches the chosen kind, resets
 * several session values, and rebuilds the SQL behind all three grids. It first reads data over
 * one Npgsql connection: the current user's row from login9 (found through Session["usverr"]), a
 * related login9 row, and a number from rekv for DropDownList2's selection. It stores these
 * results in session. The user's viv flag, IspolYes and DropDownList3's status choice then select
 * one query variant each for the vx, ish and vnu tables, assigned to SqlDataSource1, 2 and 3.
 * Finally all three grids are rebound so their data sources run the new commands, which need
 * values for @bassa, @uusa and @adda at bind time.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Npgsql;

public partial class _Default : System.Web.UI.Page
{
    /// <summary>
    /// Works in three stages that must stay in this order: set visibility and session defaults,
    /// read user data over one connection, then assign commands and bind. A database exception is
    /// not caught here. It leaves the method before the grids are rebound and before jura0, nini
    /// and pepe are written at the end, while the session values set before the queries stay
    /// changed.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Session["nini"] is set to 0 here and again at the end, so it reads 0 both while the
        // queries run and after a normal return.
        Session["nini"] = 0;
        // The three checks are independent ifs on exact strings. A value matching none of
        // "Входящие", "Исходящие" or "Внутренние" leaves every grid's visibility as it was; a
        // known value leaves exactly one grid visible.
        if (DropDownList1.SelectedValue == "Входящие")
        {
            // The other two grids are hidden even though all three are rebound at the end, so only
            // one list appears on screen.
            GridView1.Visible = true;
            GridView2.Visible = false;
            GridView3.Visible = false;
        }

        // "Исходящие" leaves GridView2 as the only visible grid.
        if (DropDownList1.SelectedValue == "Исходящие")
        {
            GridView1.Visible = false;
            GridView2.Visible = true;
            GridView3.Visible = false;
        }

        // "Внутренние" leaves GridView3 as the only visible grid.
        if (DropDownList1.SelectedValue == "Внутренние")
        {
            GridView1.Visible = false;
            GridView2.Visible = false;
            GridView3.Visible = true;
        }
        // These session values go back to fixed starting points on every kind change: "sese" and
        // "serr" to empty, "dese" to 1. Whatever they held for the previous kind is dropped.
        Session["sese"] = "";
        Session["dese"] = 1;
        Session["serr"] = "";
        // Panel3 is the only one of these four panels left visible after the change.
        Panel3.Visible = true;
        Panel4.Visible = false;
        Panel5.Visible = false;
        Panel6.Visible = false;
        // These defaults survive when the user lookup returns no row. jura keeps "не задан", which
        // then becomes the key searched in the second query. VivYes stays true, which sends the
        // request down the narrower, person-filtered query variants below.
        String jura = "не задан";
        Boolean VivYes = true;
        // The m suffix makes the starting value a decimal 1, so Session["baas"] holds a decimal
        // even when rekv has no row for the selected name; the third query overwrites it
        // otherwise.
        Session["baas"] = 1m;

        // One connection serves all three lookups in sequence. Its string comes from
        // GetConnectionStringByName with the name "DefaultConnection".
        using (var connection = new NpgsqlConnection(GetConnectionStringByName("DefaultConnection")))
        {
            try
            {
                var command = new NpgsqlCommand("SELECT parent, viv FROM login9 where text = @usverr;", connection);
                // Convert.ToString turns a missing "usverr" entry into an empty string rather than
                // null. The lookup then matches only a login9 row whose text is empty.
                command.Parameters.AddWithValue("@usverr", Convert.ToString(Session["usverr"]));
                // Open comes after the first command is built and before the first ExecuteReader.
                // The connection then stays open until the explicit Close after the third reader.
                connection.Open();

                var reader = command.ExecuteReader();
                // HasRows only chooses between reading and writing "No rows found." to the
                // console. The loop below would do nothing on an empty result anyway.
                if (reader.HasRows) // if rows found
                {
                    // If several login9 rows share the same text, each pass overwrites the
                    // previous one, so the last row read wins. Example: rows ('A', true) then
                    // ('B', false) leave jura = "B" and VivYes = false.
                    while (reader.Read())
                    {
                        // GetString and GetBoolean need parent to be non-null text and viv a
                        // non-null boolean. A null in either raises an exception that ends the
                        // method before binding.
                        Console.WriteLine(reader.GetString(0) + "\t" + reader.GetBoolean(1));
                        // Session["aab"] and jura both take the parent value. Session["vivas"]
                        // below mirrors VivYes, so other requests can read the same flag.
                        Session["aab"] = reader.GetString(0);
                        jura = reader.GetString(0);
                        VivYes = reader.GetBoolean(1);
                        Session["vivas"] = reader.GetBoolean(1);
                    }
                }
                else
                    Console.WriteLine("No rows found.");

                // Each reader is closed before the next ExecuteReader because the same connection
                // is reused, and Npgsql by default allows only one open reader per connection.
                reader.Close();

                // Finds the login9 row whose key equals the first row's parent and whose own
                // parent is the literal '0_'. When the first lookup found nothing, this searches
                // for the key "не задан".
                command = new NpgsqlCommand("SELECT text, parent FROM login9 where key = @jura and parent = '0_' ;", connection);
                command.Parameters.AddWithValue("@jura", jura);
                reader = command.ExecuteReader();
                // Same pattern as above. The console output goes to the process console and is not
                // shown on the page.
                if (reader.HasRows) // if rows found
                {
                    // Only the text column is kept, in Session["aad"]. With several matches the
                    // last one wins. With none, Session["aad"] keeps whatever it held before this
                    // request.
                    while (reader.Read())
                    {
                        Console.WriteLine(reader.GetString(0) + "\t" + reader.GetString(1));
                        Session["aad"] = reader.GetString(0);
                    }
                }
                else
                    Console.WriteLine("No rows found.");

                reader.Close();

                // Maps DropDownList2's selected value to rekv.nn. That list's selection, not
                // DropDownList1's, decides this number.
                command = new NpgsqlCommand("SELECT nn FROM rekv where naim=@naim;", connection);
                command.Parameters.AddWithValue("@naim", DropDownList2.SelectedValue);
                reader = command.ExecuteReader();

                // When rekv has no row for the selection, nothing is written and Session["baas"]
                // keeps the 1 set above.
                if (reader.HasRows) // if rows found
                {
                    while (reader.Read())
                    {
                        Console.WriteLine(reader.GetDecimal(0));
                        // GetDecimal needs nn to be a non-null numeric. The last matching row
                        // overwrites the default of 1.
                        Session["baas"] = reader.GetDecimal(0);
                    }
                }
                else
                    Console.WriteLine("No rows found.");

                reader.Close();

                // This ends the lookups. Everything after only assigns command text, and the data
                // sources run it later during binding.
                connection.Close();

                // DropDownList3 picks the status filter, and four exact values are recognised. For
                // any other value no SelectCommand changes, and each data source keeps the command
                // it already had. Every variant computes the same extra columns: datt, dkk or dsk,
                // and nmm.
                if (DropDownList3.SelectedValue == "Все")
                {
                    // VivYes false gives the organisation-wide view, where rows are limited only
                    // by org = @bassa. VivYes true adds a personal condition, and IspolYes then
                    // decides how broad that condition is.
                    if (!VivYes)
                    {
                        // Empty date strings map to 01.01.1900 and any other value is parsed as
                        // DD.MM.YYYY, so datt0 '15.03.2020' becomes 2020-03-15 and '' becomes
                        // 1900-01-01. nmm converts nmestonah only when it contains at least one
                        // digit from 0 to 9, so '42' yields 42 and 'abc' yields 0 without reaching
                        // to_number. vx uses dkk0 for its second date; ish and vnu use dsk0.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE org= @bassa ORDER BY nom DESC";
                        // ish is sorted by nomis descending, while vx sorts by nom. Each table
                        // must therefore provide its own ordering column, plus org, datt0,
                        // nmestonah and its second date column.
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE org= @bassa ORDER BY nomis DESC";
                        // vnu follows the ish column set: dsk0 for the second date and nomis for
                        // ordering.
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE org= @bassa ORDER BY nomis DESC";
                    }

                    else
                    {
                        // IspolYes chooses between two personal filters. False matches only the
                        // five pop columns against @uusa or @adda. True adds further OR conditions
                        // per table, so for the same status and parameters it never returns fewer
                        // rows than the false case.
                        if (!IspolYes)
                        {
                            // A row qualifies if any of pop1 to pop5 equals either @uusa or @adda.
                            // A null pop column fails its own comparison, so the row then depends
                            // on the other columns.
                            SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nom DESC";
                            SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                            SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                        }
                        else
                        {
                            // The otvall checks test whole-item membership in a list separated by
                            // comma and space. With @uusa 'B2' and otvall 'A1, B2', ', B2,' is
                            // found in ', A1, B2,'. 'B' fails, and 'B2' in 'A1,B2' without the
                            // space fails too. A null otvall makes the concatenation null, so that
                            // check fails. Pol or Dop6 equal to @uusa also qualifies.
                            SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or Pol= @uusa or Dop6= @uusa) ORDER BY nom DESC";
                            // For ish the extra matches are Otprav or Ispol equal to @uusa. No
                            // otvall lists are searched for this table.
                            SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                            // vnu combines both extensions: the four otvall list checks plus
                            // poluch, Otprav or Ispol equal to @uusa.
                            SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or poluch= @uusa or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                        }
                    }
                }

                // Keeps rows whose completion date string is empty: dsnk0 for vx, datisp0 for ish
                // and vnu. A null there is neither equal nor unequal to '', so such a row falls
                // outside both this filter and "Исполненные".
                if (DropDownList3.SelectedValue == "Не исполненные")
                {
                    if (!VivYes)
                    {
                        // For vx the status column is dsnk0, not datisp0. Renaming either column
                        // means changing every variant that uses it.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0='' and org= @bassa ORDER BY nom DESC";
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0='' and org= @bassa ORDER BY nomis DESC";
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0='' and org= @bassa ORDER BY nomis DESC";
                    }
                    else
                    {
                        // Same three-way personal split as in the "Все" block. Only the leading
                        // status condition differs.
                        if (!IspolYes)
                        {
                            // The status test is joined by AND to the whole parenthesised OR
                            // group, so it applies however the user matches.
                            SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nom DESC";
                            SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                            SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                        }
                        else
                        {
                            // The AND also covers the otvall list checks and the Pol and Dop6
                            // matches, so an open item only appears here while its date string is
                            // empty.
                            SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or Pol= @uusa or Dop6= @uusa) ORDER BY nom DESC";
                            SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                            SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or poluch= @uusa or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                        }
                    }
                }


                // "На контроле" keeps rows whose control flag is true: ktr for vx, kon for ish and
                // vnu. Comparing with TRUE excludes both false and null.
                if (DropDownList3.SelectedValue == "На контроле")
                {
                    if (!VivYes)
                    {
                        // ktr and kon are compared with the literal TRUE, so these columns have to
                        // be boolean for the queries to run.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE ktr=TRUE and org= @bassa ORDER BY nom DESC";
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE kon=TRUE and org= @bassa ORDER BY nomis DESC";
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE kon=TRUE and org= @bassa ORDER BY nomis DESC";
                    }
                    else
                    {
                        // The personal condition groups repeat the same text in all four status
                        // blocks. A change to who may see a row must be made in each block and for
                        // each table.
                        if (!IspolYes)
                        {
                            SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE ktr=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nom DESC";
                            SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE kon=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                            SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE kon=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                        }
                        else
                        {
                            SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE ktr=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or Pol= @uusa or Dop6= @uusa) ORDER BY nom DESC";
                            SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE kon=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                            SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE kon=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or poluch= @uusa or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                        }
                    }
                }


                // For non-null values this is the complement of "Не исполненные": dsnk0 or datisp0
                // must be a non-empty string. Example: datisp0 '01.02.2021' is listed here, while
                // '' is listed under "Не исполненные".
                if (DropDownList3.SelectedValue == "Исполненные")
                {
                    if (!VivYes)
                    {
                        // vx tests dsnk0 <> '' here, while ish and vnu test datisp0 <> ''.
                        SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0<>'' and org= @bassa ORDER BY nom DESC";
                        SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0<>'' and org= @bassa ORDER BY nomis DESC";
                        SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0<>'' and org= @bassa ORDER BY nomis DESC";
                    }
                    else
                    {
                        if (!IspolYes)
                        {
                            SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nom DESC";
                            SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                            SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                        }
                        else
                        {
                            // This is the broadest personal variant for finished vx rows. The pop,
                            // otvall, Pol and Dop6 matches all pass through the same dsnk0 <> ''
                            // and org conditions.
                            SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or Pol= @uusa or Dop6= @uusa) ORDER BY nom DESC";
                            SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                            SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or poluch= @uusa or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                        }
                    }
                }
            }
            finally
            {
                if (connection != null)
                    connection.Dispose();
            }
        }

        // All three grids are rebound whether visible or not, so each data source runs the
        // SelectCommand it now holds. The @bassa, @uusa and @adda values must be available at this
        // point.
        GridView1.DataBind();
        GridView2.DataBind();
        GridView3.DataBind();
        // Session["jura0"] records the kind just applied. It is written only after all three binds
        // finish without an exception.
        Session["jura0"] = DropDownList1.SelectedValue;
        // nini and pepe are both left at 0 after a successful rebind, whatever kind and filter
        // were chosen.
        Session["nini"] = 0;
        Session["pepe"] = 0;
    }
}
