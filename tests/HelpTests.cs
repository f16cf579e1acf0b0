using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using vallerex;
using Xunit;
using static Vallerex.Tests.Shared;

namespace Vallerex.Tests
{
	// ヘルプ: Process.Start("vallerex.chm") from the program's folder, run inside stubs/helphost.sh (the .chm file association).
	[Trait("Host", "help")]
	public class HelpTests
	{
		// the processes whose command line is xchm on the vallerex.chm of the current (the program's) folder
		static Process[] Viewers() => Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(n => n.All(char.IsDigit))
			.Where(n => { try { string[] c = File.ReadAllText("/proc/" + n + "/cmdline").Split('\0'); return c[0] == "/usr/bin/xchm" && c.Contains(Path.GetFullPath("vallerex.chm")); } catch (IOException) { return false; } })
			.Select(n => Process.GetProcessById(int.Parse(n))).ToArray();

		[Fact]
		public void HelpMenuOpensTheChmInTheViewer()
		{
			int[] before = Viewers().Select(p => p.Id).ToArray();
			// answers the start's message boxes (no settings here)
			using (var answer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				answer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f.GetType().Namespace != "vallerex") f.Close(); };
				answer.Start();
				Form1 f1 = new Form1();
				Call(f1, "ヘルプhToolStripMenuItem_Click");
				f1.Dispose();
			}
			Process viewer = null;
			for (int i = 0; i < 100 && viewer == null; i++) { Thread.Sleep(100); viewer = Viewers().FirstOrDefault(p => !before.Contains(p.Id)); }
			Assert.NotNull(viewer);
			viewer.Kill();
			Assert.True(viewer.WaitForExit(5000));
		}
	}
}
