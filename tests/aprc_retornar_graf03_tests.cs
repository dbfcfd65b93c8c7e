/*
 * Tests the chart procedure against graf03.db, which each test rebuilds first because all of them
 * share that file. MakeDatabase recreates the table from schema.sql plus the given inserts. Each
 * test then runs the procedure and compares its HTML or series text with the expected values.
 */
using System;
using System.Data;
using System.IO;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Programs;
using Microsoft.Data.Sqlite;
using Xunit;

public class aprc_retornar_graf03_tests
{
	const string Series = "{name: 'Recibidos',data: [{y:7,url:'wplpg.aspx?Graf03,T,0,201,TODOS,'},{y:11,url:'wplpg.aspx?Graf03,T,0,202,TODOS,'}]},{name: 'Finalizados',data: [{y:3,url:'wplpg.aspx?Graf03,F,0,201,TODOS,'},{y:6,url:'wplpg.aspx?Graf03,F,0,202,TODOS,'}]}" ;

	// Makes graf03.db, the Default data store of datastores.cfg, anew from the shipped schema, in one
	// transaction so that a procedure still reading it on a pool thread never misses the table.
	static void MakeDatabase( string inserts )
	{
		using ( SqliteConnection db = new SqliteConnection( "Data Source=graf03.db") )
		{
			db.Open();
			SqliteCommand command = db.CreateCommand();
			// Dropping the table first lets the schema build it again on a file that an earlier
			// test left behind.
			command.CommandText = "BEGIN; DROP TABLE IF EXISTS vwGraf03; " + File.ReadAllText( Path.Combine( AppContext.BaseDirectory, "schema.sql")) + inserts + " COMMIT;";
			command.ExecuteNonQuery();
		}
	}

	static void MakeMonths( )
	{
		MakeDatabase( "INSERT INTO vwGraf03 VALUES (2,5,'1','TODOS','Feb',202), (1,3,'7','TODOS','Ene',201), (1,4,'2','TODOS','Ene',201), (1,100,'7','OTRO','Ene',201), (2,6,'7','TODOS','Feb',202), (1,NULL,'7','TODOS','Ene',201);");
	}

	[Fact]
	public void ChartFoldsEachMonthOfTodosIntoOneColumn( )
	{
		MakeMonths();
		String html ;
		new aprc_retornar_graf03( ).execute( out html);
		Assert.StartsWith( "<div id=\"graf03\"", html);
		Assert.Contains( "xAxis: {categories: ['Ene','Feb'],", html);
		Assert.Contains( "series: [" + Series + "]});</script>", html);
	}

	[Fact]
	public void NoRowOfTodosGivesEmptySeriesAndLeavesTheCallersConnectionsOpen( )
	{
		MakeDatabase( "INSERT INTO vwGraf03 VALUES (1,3,'7','OTRO','Ene',201);");
		GxContext context = new GxContext( );
		DataStoreUtil.LoadDataStores( context);
		// With the caller's context loaded from datastores.cfg, executeUdp returns only the series
		// text, not the whole HTML.
		Assert.Equal( "{name: 'Recibidos',data: []},{name: 'Finalizados',data: []}", new aprc_retornar_graf03( context).executeUdp( ));
		// The procedure ran on the caller's context, so the Default connection must still be open
		// afterwards.
		Assert.Equal( ConnectionState.Open, context.GetDataStore( "Default").Connection.State);
	}

	[Fact]
	public void SubmitReturnsAtOnceWithThisInstancesValue( )
	{
		MakeMonths();
		aprc_retornar_graf03 procedure = new aprc_retornar_graf03( );
		String html ;
		procedure.execute( out html);
		String submitted ;
		// executeSubmit must return this instance's value, which equals the HTML that execute
		// produced.
		procedure.executeSubmit( out submitted);
		Assert.Equal( html, submitted);
	}
}
