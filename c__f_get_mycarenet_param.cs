/*
 * Provides two global function overloads: one reads the highest mailbox key through the
 * application's shared transaction object and returns the next key, and the other maps a setting
 * name to a fixed string chosen by the application's mode. Both read state from the current
 * application object and change none of it. The key overload needs that transaction object to be
 * connected before it is called.
 */
using Sybase.PowerBuilder;
using Sybase.PowerBuilder.DB;

[PBGroup("f_get_mycarenet_param", PBGroupType.GlobalFunction_Object, "c:\\pbf.32\\infi33\\pb11\\mycarenet\\a_mycarenet.pbl", null)]
public class c__f_get_mycarenet_param : PBFunction_Object
{
	/// <summary>
	/// Takes no arguments and returns the next free mailbox key, or -1 when the query fails; the
	/// overload taking a string returns a setting instead.
	/// </summary>
	[PBFunction("f_get_mycarenet_param", new string[] { }, PBModifier.None, PBFunctionType.Value)]
	public static PBLong f_get_mycarenet_param()
	{
		PBLong key_mai = PBLong.DefaultValue;
		// The select writes its single long result into this one-slot array, so the value has to
		// be read back from the array after the call.
		IPBValue[] array = new IPBValue[1] { key_mai };
		nint rtthis = ((PBSessionBase)Sybase.PowerBuilder.Win.PBSession.CurrentSession).rtthis;
		string[] select = new string[1] { "select Max (key_mai) from mycn_mailbox " };
		DBStatement statement = new DBStatement(new DBStatement(select), new DBOutputVarInfo[1] { new DBOutputVarInfo(skip_getinfo: false) });
		PBSQL.Select(rtthis, statement, null, array, new PBDataType[1] { PBDataType.Long }, c__a_mycarenet.GetCurrentApplication().sqlca);
		key_mai = (PBLong)array[0];
		// A failed query is reported and gives -1, which no caller can take for a free key.
		if (!(c__a_mycarenet.GetCurrentApplication().sqlca.SQLCode >= (PBLong)new PBInt(0)))
		{
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(new PBString("ERROR"), new PBString("f_make_key_mai : ") + (PBString)c__a_mycarenet.GetCurrentApplication().sqlca.SQLErrText);
			return (PBLong)new PBInt(-1);
		}
		// An empty table makes Max return null, and treating that as 0 makes the first key 1.
		if ((bool)PBSystemFunctions.IsNull(key_mai))
		{
			key_mai = (PBLong)new PBInt(0);
		}
		// For example, a stored maximum of 41 gives 42.
		key_mai++;
		return key_mai;
	}

	[PBFunction("f_get_mycarenet_param", new string[] { "string" }, PBModifier.None, PBFunctionType.Value)]
	public static PBString f_get_mycarenet_param(PBString param_arg)
	{
		// Only the exact modes PROD and PILOT are handled, and any other mode value falls through
		// to "?".
		if (c__a_mycarenet.GetCurrentApplication().pm_mycn_mode == new PBString("PROD"))
		{
			// Login and password are the same in both modes, and only the service endpoints
			// differ.
			if (param_arg == new PBString("login"))
			{
				return new PBString("<MYCARENET_LOGIN>");
			}
			if (param_arg == new PBString("pass"))
			{
				return new PBString("<MYCARENET_PASSWORD>");
			}
			if (param_arg == new PBString("xkms2"))
			{
				return new PBString("https://prod.mycarenet.be/mycarenet-ws/care-provider/xkms2");
			}
			if (param_arg == new PBString("wsesync"))
			{
				return new PBString("https://prod.mycarenet.be/services/care-provider/sync");
			}
			if (param_arg == new PBString("wseasync"))
			{
				return new PBString("https://prod.mycarenet.be/mycarenet-ws/care-provider/async");
			}
			// An unknown setting name gives "?" rather than null or an empty string, so callers
			// must test for it.
			return new PBString("?");
		}
		if (c__a_mycarenet.GetCurrentApplication().pm_mycn_mode == new PBString("PILOT"))
		{
			if (param_arg == new PBString("login"))
			{
				return new PBString("<MYCARENET_LOGIN>");
			}
			if (param_arg == new PBString("pass"))
			{
				return new PBString("<MYCARENET_PASSWORD>");
			}
			if (param_arg == new PBString("xkms2"))
			{
				return new PBString("https://pilot.mycarenet.be/mycarenet-ws/care-provider/xkms2");
			}
			if (param_arg == new PBString("wsesync"))
			{
				return new PBString("https://pilot.mycarenet.be/services/care-provider/sync");
			}
			if (param_arg == new PBString("wseasync"))
			{
				return new PBString("https://pilot.mycarenet.be/mycarenet-ws/care-provider/async");
			}
			return new PBString("?");
		}
		// Reached when the mode matches neither branch, whatever the setting name.
		return new PBString("?");
	}
}
