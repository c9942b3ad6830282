/*
 * xUnit tests that run the application end to end against the ODBC database named in
 * mycarenet.ini, which sits beside the test binaries. Each test reseeds mycn_mailbox, creates a
 * new session and runs the application's open. Dispose then closes the window and destroys the
 * application. Tests run one at a time because they share the static current application and the
 * table.
 */
using System;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Sybase.PowerBuilder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MyCareNetTests : IDisposable
{
	static readonly string Ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mycarenet.ini");

	// Fills mycn_mailbox with the keys, then creates the session and runs open with the command line, as Main and RunWinForm do.
	static c__a_mycarenet Start(string commandline, params int[] keys)
	{
		using (OdbcConnection connection = new OdbcConnection(PBSystemFunctions.ProfileString(new PBString(Ini), new PBString("database"), new PBString("dbparm"), null).Value))
		{
			connection.Open();
			new OdbcCommand("delete from mycn_mailbox", connection).ExecuteNonQuery();
			foreach (int key in keys)
			{
				OdbcCommand insert = new OdbcCommand("insert into mycn_mailbox (key_mai) values (?)", connection);
				insert.Parameters.AddWithValue("key_mai", key);
				insert.ExecuteNonQuery();
			}
		}
		Sybase.PowerBuilder.Win.PBSession.CreateSession(typeof(c__a_mycarenet), "a_mycarenet.pbd");
		c__a_mycarenet.GetCurrentApplication().open(new PBString(commandline));
		return c__a_mycarenet.GetCurrentApplication();
	}

	public void Dispose()
	{
		c__a_mycarenet.GetCurrentApplication().w_mycarenet?.Close();
		c__a_mycarenet.GetCurrentApplication().destroy();
	}

	[Fact]
	public void StartShowsProdAddressesAndNextKey()
	{
		// The spaces around the path check that pm_ini_file holds the trimmed command line. With
		// keys 41 and 7, the next key is the largest plus one, 41 + 1 = 42.
		c__a_mycarenet app = Start("  " + Ini + " ", 41, 7);
		Assert.Equal(Ini, app.pm_ini_file.Value);
		Assert.Contains("xkms2 : https://prod.mycarenet.be/mycarenet-ws/care-provider/xkms2", app.w_mycarenet.mle_param.Text);
		Assert.EndsWith("next key_mai : 42", app.w_mycarenet.mle_param.Text);
	}

	[Fact]
	public void NextKeyIsOneOnEmptyTable()
	{
		Assert.EndsWith("next key_mai : 1", Start(Ini).w_mycarenet.mle_param.Text);
	}

	[Fact]
	public void FailedConnectAndQueryShowErrorsAndGiveNoKey()
	{
		string titles = "";
		// MessageBox.Show blocks, but its modal loop still runs this timer. Each tick records the
		// title of one form other than the main window and closes it, so the start can finish.
		Timer timer = new Timer { Interval = 100 };
		timer.Tick += (sender, e) =>
		{
			foreach (Form box in Application.OpenForms)
			{
				if (!(box is c__w_mycarenet))
				{
					titles += box.Text + ";";
					box.Close();
					return;
				}
			}
		};
		timer.Start();
		// This settings file does not exist, so dbparm keeps its default and the connect fails.
		// The test expects two ERROR boxes and a key of -1.
		c__a_mycarenet app = Start("missing.ini", 41);
		timer.Stop();
		Assert.Equal("ERROR;ERROR;", titles);
		Assert.EndsWith("next key_mai : -1", app.w_mycarenet.mle_param.Text);
	}

	[Fact]
	public void PilotHasItsOwnAddressesAndUnknownGivesQuestionMark()
	{
		c__a_mycarenet app = Start(Ini);
		Assert.Equal("?", c__f_get_mycarenet_param.f_get_mycarenet_param(new PBString("certificate")).Value);
		// The mode is switched on the live application, so the same call answers for each mode.
		// Unknown names and the TEST mode give "?".
		app.pm_mycn_mode = new PBString("PILOT");
		Assert.Equal("https://pilot.mycarenet.be/services/care-provider/sync", c__f_get_mycarenet_param.f_get_mycarenet_param(new PBString("wsesync")).Value);
		Assert.Equal("?", c__f_get_mycarenet_param.f_get_mycarenet_param(new PBString("certificate")).Value);
		app.pm_mycn_mode = new PBString("TEST");
		Assert.Equal("?", c__f_get_mycarenet_param.f_get_mycarenet_param(new PBString("xkms2")).Value);
	}

	[Fact]
	public void SetWindowPosMovesAndSizesTheWindow()
	{
		c__a_mycarenet app = Start(Ini);
		c__a_mycarenet.setwindowpos(new PBLong((int)app.w_mycarenet.Handle), new PBLong(0), new PBLong(40), new PBLong(50), new PBLong(300), new PBLong(200), new PBLong(0));
		// Messages are pumped for about 400 ms (20 × 20 ms) so the form can take up the new bounds
		// before Location and ClientSize are read.
		for (int i = 0; i < 20; i++)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(20);
		}
		Assert.Equal(new Rectangle(40, 50, 300, 200), new Rectangle(app.w_mycarenet.Location, app.w_mycarenet.ClientSize));
	}
}
