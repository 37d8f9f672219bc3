/*
 * Reacts to a change of the status list DropDownList3 by reading the current user's settings from
 * the database, then rewriting the SELECT text of three grid data sources and rebinding their
 * grids. One Npgsql connection runs three lookups in a fixed order: the user's parent and viv flag
 * from login9, the login9 row keyed by that parent, and the rekv number for the value chosen in
 * DropDownList2. Their results go into locals and Session keys. The viv flag and IspolYes pick one
 * of three visibility levels, and the selected status picks one of four filters, so there are
 * twelve possible query triples over vx, ish and vnu. The grids are rebound only after all three
 * command texts are set, and the chosen status is kept in Session.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Npgsql;
using System.Data;

public partial class _Default : System.Web.UI.Page
{
    /// <summary>
    /// The lookups must run before any command text is chosen, because logrole comes from the
    /// database and decides which branch is used. The grids bind only once, at the end, so each
    /// bind sees the final text of all three data sources.
    /// </summary>
    protected void DropDownList3_SelectedIndexChanged(object sender, EventArgs e)
    {
 
 
//декабрьский 2019 одни выполняют запрос, другие другой
string aa="не задан";
// logrole starts true, so when login9 has no row for the user the handler takes the IspolYes-based
// branches. Only a row whose viv is false selects the org-only branches. aa keeps its initial text
// when no row matches, and that text is then used as the key in the second lookup.
bool logrole = true;

// инициализирую переменные рекв
Session["baas"] = 1m;

// baas above gets 1m as a default and serr is emptied on every call, so neither carries a value
// over from an earlier request. baas is replaced only when the rekv lookup finds a row.
Session["serr"] = "";
        // GetConnectionStringByName is called with "DefaultConnection". The same connection serves
        // all three lookups that follow.
        string connectionString = GetConnectionStringByName("DefaultConnection");
       
    // сразу вычисляю parent этого пользователя
    using (var connection = new NpgsqlConnection(connectionString))
        {

          // Matches login9 rows whose text equals the user value kept in Session["usverr"]. If
          // several rows match, the loop below leaves the values of the last row read.
          var command0 = new NpgsqlCommand("SELECT parent, viv FROM login9 where text = @text;", connection);
          // Convert.ToString turns the session object into a string for the parameter. The name is
          // given without the @ prefix, which Npgsql still matches to @text in the command.
          command0.Parameters.AddWithValue("text", Convert.ToString(Session["usverr"]));

            // The connection opens after the first command is built but before anything executes.
            // Commands created on a closed connection only need it open when they run.
            connection.Open();

            // Npgsql allows one open reader per connection. That is why every reader in this block
            // is closed before the next ExecuteReader on the same connection; leaving one open
            // makes the next call throw.
            NpgsqlDataReader reader0 = command0.ExecuteReader();

            // Check if there were rows returned
            if (reader0.HasRows)
            {
                // Display the data on the console
                while (reader0.Read())
                {
                    // Console output goes to the server process console, not to the rendered page.
                    // GetString and GetBoolean expect a non-NULL parent and viv, and a NULL in
                    // either column throws here.
                    Console.WriteLine(reader0.GetString(0) + "\t" + reader0.GetBoolean(1));
                    // aab is assigned only inside the loop. When no row matches, the Session keeps
                    // whatever an earlier request stored.
                    Session["aab"] = reader0.GetString(0);
                    // aa becomes the key parameter of the second lookup below.
                    aa = reader0.GetString(0);
                    // logrole copies viv. A false value sends every status filter below to its
                    // org-only branch.
                    logrole = reader0.GetBoolean(1);
                    // vivas mirrors viv in Session and, like aab, is left unchanged when no row is
                    // found.
                    Session["vivas"] = reader0.GetBoolean(1);
                }
            }
            else
            {
                // On this path aa and logrole keep their initial values, and the Session keys set
                // in the loop keep their earlier contents.
                Console.WriteLine("No rows found.");
            }

            // Close this reader
            reader0.Close();
            // cохр parent руководителя
            var command = new NpgsqlCommand("SELECT text, parent FROM login9 where key = @key and parent = '0_' ;", connection);
            // Finds the login9 row whose key equals the user's parent and whose own parent is the
            // literal '0_'. aa is passed exactly as read, with no trimming.
            command.Parameters.AddWithValue("key", aa);

            // This call works only because reader0 was closed just above.
            NpgsqlDataReader reader = command.ExecuteReader();

            // Check if there were rows returned
            if (reader.HasRows)
            {
                // Display the data on the console
                while (reader.Read())
                {
                    Console.WriteLine(reader.GetString(0) + "\t" + reader.GetString(1));
                    // aad takes the text column of the matching row, and the last row wins if
                    // several match. When none matches, aad is not reset and keeps its earlier
                    // value.
                    Session["aad"] = reader.GetString(0);


                }
            }
            else
            {
                Console.WriteLine("No rows found.");
            }
            
            // Close this reader
            reader.Close();

            // получ rekv для org
            var command2 = new NpgsqlCommand("SELECT nn FROM rekv where naim=@naim;", connection);
            // naim is matched against DropDownList2's current selection, so the rekv number
            // depends on that list at the moment DropDownList3 changes.
            command2.Parameters.AddWithValue("naim", DropDownList2.SelectedValue);

            NpgsqlDataReader reader2 = command2.ExecuteReader();

            // Check if there were rows returned
            if (reader2.HasRows)
            {
                // Display the data on the console
                while (reader2.Read())
                {
                    Console.WriteLine(reader2.GetDecimal(0));
                    // GetDecimal needs a non-NULL numeric nn. The value replaces the 1m default
                    // set at the start, and the last row wins if several match.
                    Session["baas"] = reader2.GetDecimal(0);
                }
            }
            else
            {
                Console.WriteLine("No rows found.");
            }
            
            // Close this reader
            reader2.Close();


          

            // Closing here is explicit; the using block would dispose the connection anyway. All
            // lookups are finished before any command text is chosen below.
            connection.Close();
            
        }

        //ТУТ появились роли
        if (DropDownList3.SelectedValue == "Все")
        
        {
            // бух Бегущие
            if (!logrole)
            {
            // Branch for viv false: only org = @bassa restricts rows. This handler sets command
            // text only; @bassa, @uusa and @adda get their values from each data source's own
            // parameters. In every query, datt comes from datt0 and dkk from dkk0. An empty string
            // becomes a fixed early placeholder date, other text is parsed as day.month.year, and
            // a NULL column passes through as NULL because the CASE takes its ELSE.
            SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE org= @bassa ORDER BY nom DESC";
                // nmm from nmestonah: if the text contains any digit anywhere, it goes to
                // to_number with a ten-digit pattern, otherwise 0 is returned. For example, '123'
                // gives 123 and 'abc' gives 0. A NULL nmestonah makes every position test NULL, so
                // the ELSE also yields 0. For ish and vnu the second date is dsk from dsk0.
                SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE org= @bassa ORDER BY nomis DESC";
                // vnu uses the same columns as ish, dsk0 and nomis, while vx uses dkk0 and nom.
                // All three sort descending, so the highest number comes first.
                SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE org= @bassa ORDER BY nomis DESC";
            }
            else if (!IspolYes)//не чесн бегущие
            {
                // viv true and IspolYes false: a row must also name @uusa or @adda in one of pop1
                // to pop5. The ten tests are parenthesised because AND binds tighter than OR.
                // Without the parentheses, any row matching a later pop test would pass whatever
                // its org.
                SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nom DESC";
                // ish gets exactly the same ten pop tests and no extra columns.
                SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                // vnu likewise gets only the pop tests at this level.
                SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
            }
            else //========= чесн бегущие
            {
                // Widest visibility: besides the pop tests, vx matches @uusa inside the lists
                // otvall to otvall3, or in Pol or Dop6. Wrapping both sides with ', ' in front and
                // ',' behind matches whole items only. For example, otvall 'A, B' becomes ', A,
                // B,', which contains ', B,' for @uusa 'B', while an item 'Bx' does not match 'B'.
                // Items must be separated by a comma and one space: in 'A,B' only 'A' is found,
                // and a NULL list never matches.
                SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or Pol= @uusa or Dop6= @uusa) ORDER BY nom DESC";
                // ish adds plain equality on Otprav and Ispol instead of list searches. Unquoted
                // names such as Otprav fold to lowercase in PostgreSQL.
                SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                // vnu joins both sets: the otvall list searches plus poluch, Otprav and Ispol
                // equal to @uusa.
                SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or poluch= @uusa or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
            }
        }
        //========= Не исполнен
        if (DropDownList3.SelectedValue == "Не исполненные")
        {
            // бух
            if (!logrole)
            {
                // Not-executed filter: vx requires dsnk0 = '', while ish and vnu require datisp0 =
                // ''. A NULL in that column satisfies neither = '' nor <> ''. Such rows show up
                // only under the unfiltered choice, never here or under the executed filter.
                SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0='' and org= @bassa ORDER BY nom DESC";
                // For ish, datisp0 plays the role that dsnk0 plays for vx.
                SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0='' and org= @bassa ORDER BY nomis DESC";
                // vnu uses the same datisp0 test as ish.
                SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0='' and org= @bassa ORDER BY nomis DESC";
            }
            else if (!IspolYes)// не чесн бегущие
            {
                // Same pop conditions as the middle visibility level. The status test sits outside
                // the parentheses, so it always applies.
                SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nom DESC";
                // ish keeps datisp0 = '' ahead of the parenthesised pop tests.
                SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                // vnu follows the ish pattern.
                SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
            }
            else //========= чесн бегущие
            {
                // Widest visibility with the not-executed test: the same list search and the same
                // extra vx columns as in the unfiltered case.
                SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or Pol= @uusa or Dop6= @uusa) ORDER BY nom DESC";
                // ish: the not-executed test plus the pop, Otprav and Ispol conditions.
                SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                // vnu: the not-executed test plus the list searches and poluch, Otprav and Ispol.
                SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0='' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or poluch= @uusa or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
            }
        }
        // ========= На контроле Конт
        if (DropDownList3.SelectedValue == "На контроле")
        {
            // бух
            if (!logrole)
            {
                // Under-control filter: vx tests ktr, while ish and vnu test kon. Comparing with
                // TRUE drops rows where the flag is false or NULL.
                SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE ktr=TRUE and org= @bassa ORDER BY nom DESC";
                // ish and vnu share the kon flag.
                SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE kon=TRUE and org= @bassa ORDER BY nomis DESC";
                SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE kon=TRUE and org= @bassa ORDER BY nomis DESC";
            }
            else if (!IspolYes)// не чесн бегущие
            {
                // Middle visibility level combined with the ktr/kon test.
                SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE ktr=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nom DESC";
                // ish: kon = TRUE plus the pop tests.
                SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE kon=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                // vnu: kon = TRUE plus the pop tests.
                SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE kon=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
            }
            else //========= чесн бегущие
            {
                // Widest visibility combined with the ktr/kon test.
                SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE ktr=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or Pol= @uusa or Dop6= @uusa) ORDER BY nom DESC";
                // ish: kon = TRUE plus pop, Otprav and Ispol.
                SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE kon=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                // vnu: kon = TRUE plus the list searches, poluch, Otprav and Ispol.
                SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE kon=TRUE and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or poluch= @uusa or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
            }
        }
        // ========= Исполнен   - DSNK0
        if (DropDownList3.SelectedValue == "Исполненные")
        {
            // бух
            if (!logrole)
            {
                // Executed filter: the complement of the not-executed filter for non-NULL values,
                // with dsnk0 <> '' for vx and datisp0 <> '' for ish and vnu.
                SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0<>'' and org= @bassa ORDER BY nom DESC";
                // ish: a non-empty datisp0 counts as executed.
                SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0<>'' and org= @bassa ORDER BY nomis DESC";
                // vnu uses the same datisp0 test.
                SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0<>'' and org= @bassa ORDER BY nomis DESC";
            }
            else if (!IspolYes)// не чесн бегущие
            {
                // Middle visibility level with the executed test.
                SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nom DESC";
                // ish: datisp0 <> '' plus the pop tests.
                SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
                // vnu: datisp0 <> '' plus the pop tests.
                SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda) ORDER BY nomis DESC";
            }
            else //========= чесн бегущие
            {
                // Widest visibility with the executed test.
                SqlDataSource1.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dkk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dkk0, 'DD.MM.YYYY') END) AS dkk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vx WHERE dsnk0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or Pol= @uusa or Dop6= @uusa) ORDER BY nom DESC";
                // ish: datisp0 <> '' plus pop, Otprav and Ispol.
                SqlDataSource2.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM ish WHERE datisp0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
                // vnu: datisp0 <> '' plus the list searches, poluch, Otprav and Ispol.
                SqlDataSource3.SelectCommand = "SELECT *, (CASE WHEN  datt0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(datt0, 'DD.MM.YYYY') END) AS datt, (CASE WHEN  dsk0='' THEN to_date('01.01.1900', 'DD.MM.YYYY') ELSE to_date(dsk0, 'DD.MM.YYYY') END) AS dsk, (CASE WHEN  ( position('1' in nmestonah )>0 or position('2' in nmestonah )>0 or position('3' in nmestonah )>0 or position('4' in nmestonah )>0 or position('5' in nmestonah )>0 or position('6' in nmestonah )>0 or position('7' in nmestonah )>0 or position('8' in nmestonah )>0 or position('9' in nmestonah )>0 or position('0' in nmestonah )>0 ) THEN to_number(nmestonah, '9999999999') ELSE to_number('0', '9999999999') END) AS nmm FROM vnu WHERE datisp0<>'' and org= @bassa and (pop1= @uusa or pop2= @uusa or pop3= @uusa or pop4= @uusa or pop5= @uusa or pop1= @adda or pop2= @adda or pop3= @adda or pop4= @adda or pop5= @adda or position((', '||@uusa||',') in (', '||otvall||','))>0 or position((', '||@uusa||',') in (', '||otvall1||','))>0 or position((', '||@uusa||',') in (', '||otvall2||','))>0 or position((', '||@uusa||',') in (', '||otvall3||','))>0 or poluch= @uusa or Otprav= @uusa or Ispol= @uusa) ORDER BY nomis DESC";
            }
        }
       
        // Binding after the text change makes each grid run its data source's new SELECT. The four
        // status checks are separate ifs, but at most one matches because the strings differ. For
        // any other selected value no SelectCommand changes, and the grids rebind with the text
        // they already had.
        GridView1.DataBind();
        // GridView2 shows the ish query set above.
        GridView2.DataBind();
        // GridView3 shows the vnu query set. The raw selected value is saved to Session only after
        // all three binds have run.
        GridView3.DataBind();

        // Запоминаю состояние фильтра для обновления страницы в будущем
        Session["filter"] = DropDownList3.SelectedValue;
    }
}
