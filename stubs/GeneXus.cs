// A stand-in for the code generator's runtime, which no package registry serves: only the members that
// src/aprc_retornar_graf03.cs calls, working on SQLite through Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using GeneXus.Application;
using GeneXus.Data;
using Microsoft.Data.Sqlite;

namespace GeneXus.Data.NTier.ADO { }
namespace GeneXus.Encryption { }
namespace GeneXus.Http { }
namespace GeneXus.Http.Server { }
namespace GeneXus.Mail { }
namespace GeneXus.Procedure { }
namespace GeneXus.Reorg { }

namespace GeneXus.Application
{
	public interface IGxContext
	{
		int Gx_err { get; set; }
		IGxDataStore GetDataStore( string name );
		void SetDefaultTheme( string theme );
		void SetSubmitInitialConfig( IGxContext context );
		void CloseConnections( );
	}

	public class GxContext : IGxContext
	{
		public Dictionary<string, IGxDataStore> DataStores = new Dictionary<string, IGxDataStore>( );
		public string Theme ;
		public IGxContext SubmitInitialConfig ;
		public int Gx_err { get; set; }

		public IGxDataStore GetDataStore( string name )
		{
			return DataStores[name] ;
		}

		public void SetDefaultTheme( string theme )
		{
			Theme = theme ;
		}

		public void SetSubmitInitialConfig( IGxContext context )
		{
			SubmitInitialConfig = context ;
		}

		public void CloseConnections( )
		{
			foreach ( IGxDataStore dataStore in DataStores.Values )
			{
				dataStore.Connection.Close();
			}
		}
	}

	public abstract class GXProcedure
	{
		protected IGxContext context ;
		protected bool IsMain ;

		public abstract void initialize( );

		public abstract void cleanup( );

		// A procedure ends here; the host program goes on, so there is nothing more to end.
		public void exitApplication( )
		{
		}

		// The caller's culture already flows to the pool thread with the execution context.
		protected WaitCallback PropagateCulture( WaitCallback callback )
		{
			return callback ;
		}
	}
}

namespace GeneXus.Data
{
	public interface IGxDataStore
	{
		SqliteConnection Connection { get; }
	}

	public class GxDataStore : IGxDataStore
	{
		public GxDataStore( string connectionString )
		{
			Connection = new SqliteConnection( connectionString);
		}

		public SqliteConnection Connection { get; }
	}
}

namespace GeneXus.Data.NTier
{
	public static class DataStoreUtil
	{
		// Each line of datastores.cfg, beside the program, is a data store's name, "=" and its connection string.
		public static void LoadDataStores( IGxContext context )
		{
			foreach ( string line in File.ReadAllLines( Path.Combine( AppContext.BaseDirectory, "datastores.cfg")) )
			{
				string[] setting = line.Split( '=', 2);
				((GxContext)context).DataStores[setting[0]] = new GxDataStore( setting[1]);
			}
		}
	}

	// A procedure's cursors: the SQL of each, whose parameters are ?1, ?2..., and how a row fills its buffers.
	public interface IDataStoreHelper
	{
		string getSql( int cursor );
		void getResults( int cursor, IDataRecord rslt, Object[] buf );
	}

	public interface IDataStoreProvider
	{
		void execute( int cursor, Object[] parms );
		int getStatus( int cursor );
		void readNext( int cursor );
		void close( int cursor );
	}

	// Runs the cursors on the Default data store; getStatus is 101 once past the last row.
	public class DataStoreProvider : IDataStoreProvider
	{
		private IGxContext context ;
		private IDataStoreHelper helper ;
		private Object[][] buffers ;
		private SqliteDataReader[] readers ;
		private int[] status ;

		public DataStoreProvider( IGxContext context, IDataStoreHelper helper, Object[][] buffers )
		{
			this.context = context;
			this.helper = helper;
			this.buffers = buffers;
			readers = new SqliteDataReader[buffers.Length];
			status = new int[buffers.Length];
		}

		public void execute( int cursor, Object[] parms )
		{
			SqliteConnection connection = context.GetDataStore( "Default").Connection;
			if ( connection.State != ConnectionState.Open )
			{
				connection.Open();
			}
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = helper.getSql( cursor);
			for ( int i = 0 ; i < parms.Length ; i++ )
			{
				command.Parameters.AddWithValue( "?" + (i + 1), parms[i]);
			}
			readers[cursor] = command.ExecuteReader();
			readNext( cursor);
		}

		public int getStatus( int cursor )
		{
			return status[cursor] ;
		}

		public void readNext( int cursor )
		{
			status[cursor] = readers[cursor].Read() ? 0 : 101;
			if ( status[cursor] == 0 )
			{
				helper.getResults( cursor, readers[cursor], buffers[cursor]);
			}
		}

		public void close( int cursor )
		{
			readers[cursor].Dispose();
		}
	}
}

namespace GeneXus.Utils
{
	public static class StringUtil
	{
		public static int StrCmp( string left, string right )
		{
			return string.CompareOrdinal( left, right) ;
		}

		public static string Trim( string text )
		{
			return text.Trim() ;
		}

		public static string RTrim( string text )
		{
			return text.TrimEnd() ;
		}

		// The number with that many decimals, right-aligned in length characters.
		public static string Str( decimal number, int length, int decimals )
		{
			return number.ToString( "F" + decimals, CultureInfo.InvariantCulture).PadLeft( length) ;
		}

		public static string StringReplace( string text, string oldValue, string newValue )
		{
			return text.Replace( oldValue, newValue) ;
		}
	}

	public static class GXUtil
	{
		public static string UrlEncode( string text )
		{
			return Uri.EscapeDataString( text) ;
		}

		// The event log is the standard error stream: the time, the source and the exception.
		public static void SaveToEventLog( string source, Exception e )
		{
			Console.Error.WriteLine( DateTime.Now.ToString( "s") + " " + source + ": " + e);
		}
	}
}
