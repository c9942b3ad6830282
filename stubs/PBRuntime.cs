// Stand-in for the PowerBuilder .NET runtime, the host that runs this program, which no
// registry serves: a plain version on Windows Forms and System.Data.Odbc with only the members
// that the program calls.
using System;
using System.Data.Odbc;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Sybase.PowerBuilder.DB;

namespace Sybase.PowerBuilder
{
	public enum PBGroupType { Application, GlobalFunction_Object, Window }
	public enum VariableTypeKind { InstanceVariable }
	public enum PBModifier { None, Public }
	public enum PBFunctionType { Value, External }
	public enum PBDataType { Long }
	public enum RuntimeErrorCode { ExternalLibraryNotFound, ExternalFunctionException }

	public class PBGroupAttribute : Attribute
	{
		public PBGroupAttribute(string name, PBGroupType type, string library, string ancestor) { }
	}

	public class PBFieldInfoCollectionAttribute : Attribute
	{
		public PBFieldInfoCollectionAttribute(object[] fields) { }
	}

	public class PBVariableAttribute : Attribute
	{
		public PBVariableAttribute(VariableTypeKind kind, string name, string type, string group, string size, string initial, string field) { }
	}

	public class PBFunctionAttribute : Attribute
	{
		public PBFunctionAttribute(string name, string[] arguments, PBModifier modifier, PBFunctionType type, string library = null) { }
	}

	public class PBEventAttribute : Attribute
	{
		public PBEventAttribute(string name) { }
	}

	public interface IPBValue
	{
	}

	public class PBString : IPBValue
	{
		public static readonly PBString DefaultValue = new PBString("");
		public readonly string Value;

		public PBString(string value)
		{
			Value = value;
		}

		public static PBString operator +(PBString a, PBString b) => new PBString(a.Value + b.Value);
		public static bool operator ==(PBString a, PBString b) => a?.Value == b?.Value;
		public static bool operator !=(PBString a, PBString b) => !(a == b);
		public override bool Equals(object o) => o is PBString s && s == this;
		public override int GetHashCode() => (Value ?? "").GetHashCode();
		public override string ToString() => Value;
	}

	public class PBInt : IPBValue
	{
		public readonly short Value;

		public PBInt(short value)
		{
			Value = value;
		}
	}

	public class PBLong : IPBValue
	{
		public static readonly PBLong DefaultValue = new PBLong(0);
		public readonly int? Value;

		public PBLong(int? value)
		{
			Value = value;
		}

		public static explicit operator PBLong(PBInt v) => new PBLong(v.Value);
		public static explicit operator int(PBLong v) => (int)v.Value;
		public static PBLong operator ++(PBLong v) => new PBLong(v.Value + 1);
		public static bool operator >=(PBLong a, PBLong b) => a.Value >= b.Value;
		public static bool operator <=(PBLong a, PBLong b) => a.Value <= b.Value;
		public override string ToString() => Value.ToString();
	}

	public class PBError
	{
	}

	public class PBMessage
	{
	}

	public class PBDynamicDescriptionArea
	{
	}

	public class PBDynamicStagingArea
	{
	}

	public class PBFunction_Object
	{
	}

	public class PBTransaction : IDisposable
	{
		public PBString DBParm = PBString.DefaultValue;
		public PBLong SQLCode = PBLong.DefaultValue;
		public PBString SQLErrText = PBString.DefaultValue;
		internal OdbcConnection Connection;

		public void Dispose()
		{
			Connection?.Dispose();
		}
	}

	public class PBRuntimeError : Exception
	{
		public PBRuntimeError(string message) : base(message) { }

		public static void Throw(RuntimeErrorCode code, object[] arguments)
		{
			throw new PBRuntimeError(code + ": " + string.Join(", ", arguments));
		}
	}

	public abstract class PBApplication
	{
		public static PBApplication CurrentApplication;
		public static string ApplicationName;
		public static string AppIcon;
		public PBString AppName;

		public abstract PBError Error { get; }
		public abstract PBMessage Message { get; }
		public abstract void create();
		public abstract void destroy();
		public abstract void open(PBString commandline);

		public object CreateInstance(Type type) => Activator.CreateInstance(type);

		protected void _init()
		{
			CurrentApplication = this;
		}
	}

	public class PBSessionBase
	{
		public static bool HasPBExtensions;
		public static Assembly MainAssembly;
		public nint rtthis;
	}

	public static class PBSystemFunctions
	{
		public static PBString Trim(PBString s) => new PBString(s.Value.Trim());
		public static bool IsNull(PBLong v) => v?.Value == null;

		// Reads key of [section] of an ini file, or gives the default.
		public static PBString ProfileString(PBString file, PBString section, PBString key, PBString defaultValue)
		{
			string current = null;
			foreach (string line in File.Exists(file.Value) ? File.ReadAllLines(file.Value) : new string[0])
			{
				string text = line.Trim();
				int equals = text.IndexOf('=');
				if (text.StartsWith("["))
				{
					current = text.Trim('[', ']');
				}
				else if (equals > 0 && string.Equals(current, section.Value, StringComparison.OrdinalIgnoreCase) && string.Equals(text.Substring(0, equals).Trim(), key.Value, StringComparison.OrdinalIgnoreCase))
				{
					return new PBString(text.Substring(equals + 1).Trim());
				}
			}
			return defaultValue;
		}
	}

	// Embedded SQL on the transaction's ODBC connection: SQLCode 0, 100 with no row, -1 on failure.
	public static class PBSQL
	{
		public static void Connect(PBTransaction trans)
		{
			Run(trans, () =>
			{
				trans.Connection = new OdbcConnection(trans.DBParm.Value);
				trans.Connection.Open();
				return true;
			});
		}

		/// <summary>
		/// This stub runs the statement text as it is and ignores inputs and types. It reads every
		/// column as a long, and with several rows it takes the first and gives SQLCode 0.
		/// PowerBuilder binds the host variables and treats a singleton select that returns more
		/// than one row as an error.
		/// </summary>
		public static void Select(nint rtthis, DBStatement statement, IPBValue[] inputs, IPBValue[] outputs, PBDataType[] types, PBTransaction trans)
		{
			Run(trans, () =>
			{
				using (OdbcCommand command = new OdbcCommand(statement.Sql, trans.Connection))
				using (OdbcDataReader reader = command.ExecuteReader())
				{
					if (!reader.Read())
					{
						return false;
					}
					for (int i = 0; i < outputs.Length; i++)
					{
						outputs[i] = new PBLong(reader.IsDBNull(i) ? null : (int?)Convert.ToInt32(reader.GetValue(i)));
					}
					return true;
				}
			});
		}

		private static void Run(PBTransaction trans, Func<bool> statement)
		{
			try
			{
				trans.SQLCode = new PBLong(statement() ? 0 : 100);
				trans.SQLErrText = PBString.DefaultValue;
			}
			catch (Exception e)
			{
				trans.SQLCode = new PBLong(-1);
				trans.SQLErrText = new PBString(e.Message);
			}
		}
	}
}

namespace Sybase.PowerBuilder.DB
{
	public class DBStatement
	{
		public readonly string Sql;

		public DBStatement(string[] parts)
		{
			Sql = string.Concat(parts);
		}

		/// <summary>
		/// The output descriptions are dropped here. Only the SQL text carries over, and Select
		/// fills outputs by column position.
		/// </summary>
		public DBStatement(DBStatement statement, DBOutputVarInfo[] outputs)
		{
			Sql = statement.Sql;
		}
	}

	public class DBOutputVarInfo
	{
		public DBOutputVarInfo(bool skip_getinfo) { }
	}
}

namespace Sybase.PowerBuilder.Win
{
	public class PBSession : PBSessionBase
	{
		public static PBSession CurrentSession;

		public static PBSession CreateSession(Type application, string library)
		{
			CurrentSession = new PBSession();
			((PBApplication)Activator.CreateInstance(application)).create();
			return CurrentSession;
		}

		// Opens the application with the command line, runs until its first window closes, then destroys it.
		public void RunWinForm()
		{
			string[] arguments = Environment.GetCommandLineArgs();
			PBApplication.CurrentApplication.open(new PBString(string.Join(" ", arguments, 1, arguments.Length - 1)));
			if (Application.OpenForms.Count > 0)
			{
				Application.Run(Application.OpenForms[0]);
			}
			PBApplication.CurrentApplication.destroy();
		}

		public void DestroyObject(object o)
		{
			(o as IDisposable)?.Dispose();
		}
	}

	public class PBWindow : Form
	{
		public virtual void open()
		{
		}
	}

	public class PBMultiLineEdit : TextBox
	{
		public PBMultiLineEdit()
		{
			Multiline = true;
		}
	}

	public static class PBSystemFunctions
	{
		public static void Open<T>(ref T window) where T : PBWindow, new()
		{
			window = new T();
			window.Show();
			window.open();
		}

		public static void MessageBox(PBString title, PBString text)
		{
			System.Windows.Forms.MessageBox.Show(text.Value, title.Value);
		}
	}
}
