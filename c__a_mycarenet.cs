/*
 * The application object for the PowerBuilder runtime. Main registers this type and its library
 * file with a new session, sets the self-reference and passes control to the session. The create
 * event builds the transaction, SQL areas, message and error objects, and destroy releases them;
 * the Error and Message overrides return two of those objects. The open event stores the trimmed
 * command line and a mode string, then opens the main window. setwindowpos wraps the user32
 * SetWindowPos call and turns loader failures into PowerBuilder runtime errors.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Sybase.PowerBuilder;

[PBGroupAttribute("a_mycarenet", PBGroupType.Application, "c:\\pbf.32\\infi33\\pb11\\mycarenet\\a_mycarenet.pbl", null)] [PBFieldInfoCollectionAttribute(new object[] {"AppName", "a_mycarenet", typeof(Sybase.PowerBuilder.PBString)})]
public partial class c__a_mycarenet : Sybase.PowerBuilder.PBApplication
{
	// Plain int parameters and a void return; the shown code reaches it only through setwindowpos
	// below.
	[DllImport("user32.dll", EntryPoint = "SetWindowPos", CharSet = CharSet.Unicode)]
	public static extern void __PBExternal_setwindowpos(int arg_hwnd, int hwndinsertafter, int arg_x, int arg_y, int cx, int cy, int wflags);
	
	// Fills the self-reference field on the first call and returns the same instance on each later
	// call.
	public static c__a_mycarenet GetCurrentApplication()
	{
		c__a_mycarenet val = PBApplication.CurrentApplication as c__a_mycarenet;
		if ((val.a_mycarenet == null))
		{
			val.a_mycarenet = val;
		}
		return val;
	}
	
	// Stays null until the open event's Open call assigns the created window to it by ref.
	public c__w_mycarenet w_mycarenet = null;
	
	[PBVariableAttribute(VariableTypeKind.InstanceVariable, "sqlca", null, "a_mycarenet", null, null, "sqlca")]
	public Sybase.PowerBuilder.PBTransaction sqlca = null;
	
	[PBVariableAttribute(VariableTypeKind.InstanceVariable, "sqlda", null, "a_mycarenet", null, null, "sqlda")]
	public Sybase.PowerBuilder.PBDynamicDescriptionArea sqlda = null;
	
	[PBVariableAttribute(VariableTypeKind.InstanceVariable, "sqlsa", null, "a_mycarenet", null, null, "sqlsa")]
	public Sybase.PowerBuilder.PBDynamicStagingArea sqlsa = null;
	
	[PBVariableAttribute(VariableTypeKind.InstanceVariable, "error", null, "a_mycarenet", null, null, "error")]
	public Sybase.PowerBuilder.PBError error = null;
	
	[PBVariableAttribute(VariableTypeKind.InstanceVariable, "message", null, "a_mycarenet", null, null, "message")]
	public Sybase.PowerBuilder.PBMessage message = null;
	
	[PBVariableAttribute(VariableTypeKind.InstanceVariable, "pm_ini_file", null, "a_mycarenet", null, null, "pm_ini_file")]
	public Sybase.PowerBuilder.PBString pm_ini_file = PBString.DefaultValue;
	
	[PBVariableAttribute(VariableTypeKind.InstanceVariable, "pm_mycn_mode", null, "a_mycarenet", null, null, "pm_mycn_mode")]
	public Sybase.PowerBuilder.PBString pm_mycn_mode = PBString.DefaultValue;
	
	public c__a_mycarenet a_mycarenet = null;

	public c__a_mycarenet()
	{
		PBApplication.AppIcon = "C:\\pbf.32\\infi33\\in_bmp\\infi33.ico";
		this._init();
	}
	
	// Returns the object made in create; before create runs this is null.
	public override PBError Error
	{
		get
		{
			
			return this.error;
		}
	}
	
	public override PBMessage Message
	{
		get
		{
			
			return this.message;
		}
	}
	
	[PBFunctionAttribute("setwindowpos", new string[] {"long", "long", "long", "long", "long", "long", "long"}, PBModifier.Public, PBFunctionType.External, "user32.dll")]
	public static void setwindowpos(PBLong arg_hwnd, PBLong hwndinsertafter, PBLong arg_x, PBLong arg_y, PBLong cx, PBLong cy, PBLong wflags)
	{
		int hwnd;
		int local_hwndinsertafter;
		int x;
		int y;
		int local_cx;
		int local_cy;
		int local_wflags;
		object[] exc;
		try
		{
			// Each PBLong is converted explicitly to int before the native call; all seven happen
			// inside the try, so the catches below cover the call only.
			hwnd = ((int)arg_hwnd);
			local_hwndinsertafter = ((int)hwndinsertafter);
			x = ((int)arg_x);
			y = ((int)arg_y);
			local_cx = ((int)cx);
			local_cy = ((int)cy);
			local_wflags = ((int)wflags);
			__PBExternal_setwindowpos(hwnd, local_hwndinsertafter, x, y, local_cx, local_cy, local_wflags);
		}
		catch (System.DllNotFoundException)
		{
			RuntimeErrorCode libraryErrorCode = RuntimeErrorCode.ExternalLibraryNotFound;
			exc = new object[1];
			exc[0] = ("user32.dll");
			PBRuntimeError.Throw(libraryErrorCode, exc);
		}
		catch (System.EntryPointNotFoundException)
		{
			RuntimeErrorCode functionErrorCode = RuntimeErrorCode.ExternalFunctionException;
			exc = new object[1];
			exc[0] = ("SetWindowPos");
			PBRuntimeError.Throw(functionErrorCode, exc);
		}
	}
	
	[PBEventAttribute("create")]
	public override void create()
	{
		this.AppName = new PBString(@"a_mycarenet");
		this.message = (PBMessage)(this.CreateInstance(typeof(PBMessage)));
		this.sqlca = (Sybase.PowerBuilder.PBTransaction)(this.CreateInstance(typeof(Sybase.PowerBuilder.PBTransaction)));
		this.sqlda = (Sybase.PowerBuilder.PBDynamicDescriptionArea)(this.CreateInstance(typeof(Sybase.PowerBuilder.PBDynamicDescriptionArea)));
		this.sqlsa = (Sybase.PowerBuilder.PBDynamicStagingArea)(this.CreateInstance(typeof(Sybase.PowerBuilder.PBDynamicStagingArea)));
		this.error = (PBError)(this.CreateInstance(typeof(PBError)));
	}
	
	[PBEventAttribute("destroy")]
	public override void destroy()
	{
		// Releases the same five objects that create made; the main window field is not released
		// here.
		Sybase.PowerBuilder.Win.PBSession.CurrentSession.DestroyObject(this.sqlca);
		Sybase.PowerBuilder.Win.PBSession.CurrentSession.DestroyObject(this.sqlda);
		Sybase.PowerBuilder.Win.PBSession.CurrentSession.DestroyObject(this.sqlsa);
		Sybase.PowerBuilder.Win.PBSession.CurrentSession.DestroyObject(this.error);
		Sybase.PowerBuilder.Win.PBSession.CurrentSession.DestroyObject(this.message);
	}
	
	[PBEventAttribute("open")]
	public override void open(PBString commandline)
	{
		// For example, " app.ini " becomes "app.ini"; an empty command line leaves an empty
		// string, with no check.
		this.pm_ini_file = Sybase.PowerBuilder.PBSystemFunctions.Trim(commandline);
		this.pm_mycn_mode = new PBString("PROD");
		Sybase.PowerBuilder.Win.PBSystemFunctions.Open<c__w_mycarenet>(ref this.w_mycarenet);
		return;
	}
	
	[STAThread]
	private static void Main()
	{
		PBApplication.ApplicationName = "a_mycarenet";
		PBSessionBase.HasPBExtensions = true;
		PBSessionBase.MainAssembly = System.Reflection.Assembly.GetExecutingAssembly();
		// The session is built from this type and the library file name; GetCurrentApplication on
		// the next line depends on the session having set PBApplication.CurrentApplication.
		Sybase.PowerBuilder.Win.PBSession session = Sybase.PowerBuilder.Win.PBSession.CreateSession(typeof(c__a_mycarenet), "a_mycarenet.pbd");
		// GetCurrentApplication already fills the field when it is null, so this assigns the same
		// instance again.
		c__a_mycarenet.GetCurrentApplication().a_mycarenet = c__a_mycarenet.GetCurrentApplication();
		// Control passes to the session from here.
		session.RunWinForm();
	}
}
