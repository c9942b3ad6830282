/*
 * Window whose open event sets the application's transaction to the dbparm entry of the [database]
 * section in the settings file and connects it. It then fills a docked, read-only text box with
 * the mode, three addresses and the next key_mai, each fetched through f_get_mycarenet_param.
 * mle_param is built in open, not in the constructor, so it stays null until the window is opened.
 */
using System.Windows.Forms;
using Sybase.PowerBuilder;

[PBGroupAttribute("w_mycarenet", PBGroupType.Window, "c:\\pbf.32\\infi33\\pb11\\mycarenet\\a_mycarenet.pbl", null)]
public class c__w_mycarenet : Sybase.PowerBuilder.Win.PBWindow
{
	public Sybase.PowerBuilder.Win.PBMultiLineEdit mle_param = null;

	public c__w_mycarenet()
	{
		this.Text = "MyCareNet";
		this.ClientSize = new System.Drawing.Size(640, 120);
	}

	[PBEventAttribute("open")]
	public override void open()
	{
		c__a_mycarenet app = c__a_mycarenet.GetCurrentApplication();
		// The settings path and the mode were stored by the application's open event.
		app.sqlca.DBParm = Sybase.PowerBuilder.PBSystemFunctions.ProfileString(app.pm_ini_file, new PBString("database"), new PBString("dbparm"), PBString.DefaultValue);
		PBSQL.Connect(app.sqlca);
		// A failed connect, where SQLCode is below zero, only shows the error text. The parameters
		// are still listed, and the tests then expect the key line to read -1.
		if (!(app.sqlca.SQLCode >= (PBLong)new PBInt(0)))
		{
			Sybase.PowerBuilder.Win.PBSystemFunctions.MessageBox(new PBString("ERROR"), new PBString("connect : ") + app.sqlca.SQLErrText);
		}
		this.mle_param = new Sybase.PowerBuilder.Win.PBMultiLineEdit();
		this.mle_param.ReadOnly = true;
		this.mle_param.Dock = DockStyle.Fill;
		// The call with no argument gives the next key_mai. The other calls are looked up by name
		// for the current mode.
		this.mle_param.Text = "mode : " + app.pm_mycn_mode
			+ "\r\nxkms2 : " + c__f_get_mycarenet_param.f_get_mycarenet_param(new PBString("xkms2"))
			+ "\r\nwsesync : " + c__f_get_mycarenet_param.f_get_mycarenet_param(new PBString("wsesync"))
			+ "\r\nwseasync : " + c__f_get_mycarenet_param.f_get_mycarenet_param(new PBString("wseasync"))
			+ "\r\nnext key_mai : " + c__f_get_mycarenet_param.f_get_mycarenet_param();
		this.Controls.Add(this.mle_param);
	}
}
