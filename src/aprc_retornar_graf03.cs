using System;
using System.Threading;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Encryption;
using GeneXus.Http;
using GeneXus.Http.Server;
using GeneXus.Mail;
using GeneXus.Procedure;
using GeneXus.Reorg;
using GeneXus.Utils;
namespace GeneXus.Programs
{
	public class aprc_retornar_graf03 : GXProcedure
	{
		public aprc_retornar_graf03( )
		{
			// A standalone run creates its own context and sets IsMain, so cleanup closes the
			// connections.
			context = new GxContext(  );
			DataStoreUtil.LoadDataStores( context);
			dsAFPrivado = context.GetDataStore("AFPrivado");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("TemaAdminLTE");
		}

		/// <summary>
		/// Shares the caller's context; with IsMain false, cleanup leaves the caller's connections
		/// open.
		/// </summary>
		public aprc_retornar_graf03( IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsAFPrivado = context.GetDataStore("AFPrivado");
			dsDefault = context.GetDataStore("Default");
		}

		public void release( )
		{
		}

		public void execute( out String aP0_html )
		{
			this.AV10html = "" ;
			initialize();
			executePrivate();
			aP0_html=this.AV10html;
		}

		public String executeUdp( )
		{
			execute(out aP0_html);
			return AV10html ;
		}

		/// <summary>
		/// Queues a fresh instance on the thread pool, with a context configured from this one.
		/// </summary>
		public void executeSubmit( out String aP0_html )
		{
			aprc_retornar_graf03 objaprc_retornar_graf03;
			objaprc_retornar_graf03 = new aprc_retornar_graf03();
			objaprc_retornar_graf03.AV10html = "" ;
			objaprc_retornar_graf03.context.SetSubmitInitialConfig(context);
			objaprc_retornar_graf03.initialize();
			ThreadPool.QueueUserWorkItem( PropagateCulture(new WaitCallback( executePrivateCatch )),objaprc_retornar_graf03);
			aP0_html=this.AV10html;
		}

		/// <summary>
		/// Logs the failure to the event log and then rethrows it on the pool thread.
		/// </summary>
		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((aprc_retornar_graf03)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog( "Design", e);
				throw e ;
			}
		}

		private void executePrivate( )
		{
			this.AV10html = "";
			// The "|" marker lets every later append start with a comma; the replacements below
			// strip "|," and a lone "|". For example, "|,'A','B'" becomes "'A','B'", and an
			// untouched "|" becomes "".
			this.AV14categories = "|";
			this.AV24TIPCONS = "TODOS";
			this.AV23dataF = "|";
			this.AV18data = "|";
			// Opens cursor 0 with TIPCONS as the ?1 parameter; status 101 ends the loops.
			pr_default.execute(0, new Object[] {AV24TIPCONS});
			while ( (pr_default.getStatus(0) != 101) )
			{
				BRK5L2 = false;
				this.A143vwMesOrd = P005L2_A143vwMesOrd[0];
				n143vwMesOrd = P005L2_n143vwMesOrd[0];
				this.A708vwTotal = P005L2_A708vwTotal[0];
				n708vwTotal = P005L2_n708vwTotal[0];
				this.A140vwEstId = P005L2_A140vwEstId[0];
				this.A138TIPCONS = P005L2_A138TIPCONS[0];
				this.A142vwMesDescC = P005L2_A142vwMesDescC[0];
				n142vwMesDescC = P005L2_n142vwMesDescC[0];
				this.A139vwMesId = P005L2_A139vwMesId[0];
				// Takes the label from the first row of the month group.
				AV14categories = AV14categories + ",'" + A142vwMesDescC + "'";
				AV22totalF = 0;
				AV11total = 0;
				// Consumes every consecutive row with the current vwMesOrd. Because the query
				// sorts by vwMesOrd, each month forms one group. For rows (order 1, total 5, "7"),
				// (1, 3, "2") and (2, 4, "7"), month 1 gets total 8 with 5 finalized, and month 2
				// gets 4 and 4.
				while ( (pr_default.getStatus(0) != 101) && ( P005L2_A143vwMesOrd[0] == A143vwMesOrd ) )
				{
					BRK5L2 = false;
					this.A708vwTotal = P005L2_A708vwTotal[0];
					n708vwTotal = P005L2_n708vwTotal[0];
					this.A140vwEstId = P005L2_A140vwEstId[0];
					this.A138TIPCONS = P005L2_A138TIPCONS[0];
					this.A139vwMesId = P005L2_A139vwMesId[0];
					if ( StringUtil.StrCmp(A140vwEstId, "7") == 0 )
					{
						AV22totalF = AV22totalF+A708vwTotal;
					}
					AV11total = AV11total+A708vwTotal;
					BRK5L2 = true;
					pr_default.readNext(0);
				}
				// The sum is formatted at width 10 and trimmed. The click URL carries the vwMesId
				// of the group's last row and the "T" flag.
				AV18data = AV18data + ",{y:" + StringUtil.Trim( StringUtil.Str( AV11total, 10, 0)) + ",url:'wplpg.aspx?" + GXUtil.UrlEncode(StringUtil.RTrim("Graf03")) + "," + GXUtil.UrlEncode(StringUtil.RTrim("T")) + "," + GXUtil.UrlEncode((0).ToString()) + "," + GXUtil.UrlEncode((A139vwMesId).ToString()) + "," + GXUtil.UrlEncode(StringUtil.RTrim(AV24TIPCONS)) + "," + GXUtil.UrlEncode(StringUtil.RTrim("")) + "'}";
				// Same point built for the finalized sum, with the "F" flag.
				AV23dataF = AV23dataF + ",{y:" + StringUtil.Trim( StringUtil.Str( AV22totalF, 10, 0)) + ",url:'wplpg.aspx?" + GXUtil.UrlEncode(StringUtil.RTrim("Graf03")) + "," + GXUtil.UrlEncode(StringUtil.RTrim("F")) + "," + GXUtil.UrlEncode((0).ToString()) + "," + GXUtil.UrlEncode((A139vwMesId).ToString()) + "," + GXUtil.UrlEncode(StringUtil.RTrim(AV24TIPCONS)) + "," + GXUtil.UrlEncode(StringUtil.RTrim("")) + "'}";
				// Advances the cursor only when the inner loop did not, so the same row is not
				// grouped again.
				if ( ! ( BRK5L2 ) )
				{
					BRK5L2 = true;
					pr_default.readNext(0);
				}
			}
			pr_default.close(0);
			AV14categories = StringUtil.StringReplace( AV14categories, "|,", "");
			AV14categories = StringUtil.StringReplace( AV14categories, "|", "");
			AV18data = StringUtil.StringReplace( AV18data, "|,", "");
			AV18data = StringUtil.StringReplace( AV18data, "|", "");
			AV23dataF = StringUtil.StringReplace( AV23dataF, "|,", "");
			AV23dataF = StringUtil.StringReplace( AV23dataF, "|", "");
			// Both series are wrapped here, and the result becomes the series array of the chart
			// below.
			AV10html = "{name: 'Recibidos',data: [" + AV18data + "]},{name: 'Finalizados',data: [" + AV23dataF + "]}";
			// Chart markup is emitted only when at least one month was read.
			if ( StringUtil.StrCmp(AV14categories, "") != 0 )
			{
				AV10html = "<div id=\"graf03\" style=\"min-width: 310px; height: 400px; margin: 0 auto\"></div><script>Highcharts.setOptions({colors: ['#5AD5E6','#8FCF91','#FBCBA2','#F1F08D','#C1A0C5','#ED8A85']});Highcharts.chart('graf03', {chart: {type: 'column'},title: {text: ''}, xAxis: {categories: [" + AV14categories + "],crosshair: true},yAxis: {min: 0,title: {text: 'Nro de Proyectos'}},tooltip: {headerFormat: '<span style=\"font-size:10px\">{point.key}</span><table>',pointFormat: '<tr><td style=\"color:{series.color};padding:0\">{series.name}: </td>' +'<td style=\"padding:0\"><b>{point.y:.1f}</b></td></tr>',footerFormat: '</table>',shared: true,useHTML: true},plotOptions: {	column: {		pointPadding: 0.1,borderWidth: 0		},  series: {       cursor: 'pointer',       point: {           events: {               click: function() {                   location.href = this.options.url;               }           }       }    }},series: [" + AV10html + "]});</script>";
			}
			cleanup();
		}

		public override void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
			exitApplication();
		}

		protected void CloseOpenCursors( )
		{
		}

		/// <summary>
		/// The provider below binds cursor 0 to these arrays, so each readNext overwrites index 0
		/// of each one.
		/// </summary>
		public override void initialize( )
		{
			AV14categories = "";
			AV24TIPCONS = "";
			AV23dataF = "";
			AV18data = "";
			P005L2_A143vwMesOrd = new short[1] ;
			P005L2_n143vwMesOrd = new bool[] {false} ;
			P005L2_A708vwTotal = new long[1] ;
			P005L2_n708vwTotal = new bool[] {false} ;
			P005L2_A140vwEstId = new string[] {""} ;
			P005L2_A138TIPCONS = new string[] {""} ;
			P005L2_A142vwMesDescC = new string[] {""} ;
			P005L2_n142vwMesDescC = new bool[] {false} ;
			P005L2_A139vwMesId = new long[1] ;
			A140vwEstId = "";
			A138TIPCONS = "";
			A142vwMesDescC = "";
			pr_default = new DataStoreProvider(context, new aprc_retornar_graf03__default(),
				new Object[][] {
					new Object[] {
					P005L2_A143vwMesOrd, P005L2_n143vwMesOrd, P005L2_A708vwTotal, P005L2_n708vwTotal, P005L2_A140vwEstId, P005L2_A138TIPCONS, P005L2_A142vwMesDescC, P005L2_n142vwMesDescC, P005L2_A139vwMesId
					}
				}
			);
			/* GeneXus formulas. */
			context.Gx_err = 0;
		}

		/// <summary>
		/// The A fields copy the current row. The matching n flags record whether the column was
		/// null.
		/// </summary>
		private short A143vwMesOrd ;
		private long A708vwTotal ;
		private long A139vwMesId ;
		/// <summary>
		/// Per-month sums, reset at each new vwMesOrd: one counts rows with vwEstId "7", and the
		/// other counts all rows.
		/// </summary>
		private long AV22totalF ;
		private long AV11total ;
		private bool BRK5L2 ;
		private bool n143vwMesOrd ;
		private bool n708vwTotal ;
		private bool n142vwMesDescC ;
		private string AV10html ;
		private string AV14categories ;
		private string AV24TIPCONS ;
		private string AV23dataF ;
		private string AV18data ;
		private string A140vwEstId ;
		private string A138TIPCONS ;
		private string A142vwMesDescC ;
		private IGxDataStore dsAFPrivado ;
		private IGxDataStore dsDefault ;
		private IDataStoreProvider pr_default ;
		private short[] P005L2_A143vwMesOrd ;
		private bool[] P005L2_n143vwMesOrd ;
		private long[] P005L2_A708vwTotal ;
		private bool[] P005L2_n708vwTotal ;
		private string[] P005L2_A140vwEstId ;
		private string[] P005L2_A138TIPCONS ;
		private string[] P005L2_A142vwMesDescC ;
		private bool[] P005L2_n142vwMesDescC ;
		private long[] P005L2_A139vwMesId ;
		private String aP0_html ;
	}

	public class aprc_retornar_graf03__default : IDataStoreHelper
	{
		/// <summary>
		/// The same statement is returned whatever the cursor number.
		/// </summary>
		public string getSql( int cursor )
		{
			return "SELECT vwMesOrd, vwTotal, vwEstId, TIPCONS, vwMesDescC, vwMesId FROM vwGraf03 WHERE TIPCONS = ?1 ORDER BY vwMesOrd" ;
		}

		/// <summary>
		/// Buffer slots follow the array order given in initialize. Nullable columns become 0 or
		/// "", and their flag is set to true.
		/// </summary>
		public void getResults( int cursor ,
		                        System.Data.IDataRecord rslt ,
		                        Object[] buf )
		{
			((short[]) buf[0])[0] = (rslt.IsDBNull(0) ? (short)0 : rslt.GetInt16(0));
			((bool[]) buf[1])[0] = rslt.IsDBNull(0);
			((long[]) buf[2])[0] = (rslt.IsDBNull(1) ? 0 : rslt.GetInt64(1));
			((bool[]) buf[3])[0] = rslt.IsDBNull(1);
			((string[]) buf[4])[0] = rslt.GetString(2);
			((string[]) buf[5])[0] = rslt.GetString(3);
			((string[]) buf[6])[0] = (rslt.IsDBNull(4) ? "" : rslt.GetString(4));
			((bool[]) buf[7])[0] = rslt.IsDBNull(4);
			((long[]) buf[8])[0] = rslt.GetInt64(5);
		}
	}

}
