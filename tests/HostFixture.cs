using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Host;
using Npgsql;
using Torritix.Toad.Interface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The stand-in host running on its own UI thread, as the plug-in finds it, with two test
	/// databases of two schemas each, in the folders Tests|first and Tests|second: a.alpha, a.beta, b.alpha, b.beta, all with a table items,
	/// and a table extra everywhere but b.beta.
	/// </summary>
	public class HostFixture : IDisposable
	{
		public static readonly string Server = Environment.GetEnvironmentVariable("SMARTGRID_PG") ?? "Host=localhost;Username=smartgrid;Password=smartgrid";
		public MainForm Form;
		public readonly PgConnection A, B;

		public HostFixture()
		{
			using (ManualResetEvent ready = new ManualResetEvent(false))
			{
				Thread ui = new Thread(delegate()
				{
					Form = new MainForm(30);
					ready.Set();
					Application.Run();
				});
				ui.SetApartmentState(ApartmentState.STA);
				ui.IsBackground = true;
				ui.Start();
				ready.WaitOne();
			}
			A = Database("sgtest_a", "1", "first");
			B = Database("sgtest_b", "2", "second");
			PluginInterface.Implementation = new HostImplementation(Form, new IToadConnection[] { A, B });
		}

		public T OnUi<T>(Func<T> action)
		{
			return (T)Form.Invoke(action);
		}

		public void OnUi(Action action)
		{
			Form.Invoke(action);
		}

		/// <summary>Polls a condition on the UI thread until it holds, for at most 20 seconds.</summary>
		public void WaitFor(Func<bool> condition)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!OnUi(condition))
			{
				Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out");
				Thread.Sleep(50);
			}
		}

		private static PgConnection Database(string name, string tag, string folder)
		{
			using (NpgsqlConnection server = new NpgsqlConnection(Server + ";Database=postgres"))
			{
				server.Open();
				new NpgsqlCommand("drop database if exists " + name, server).ExecuteNonQuery();
				new NpgsqlCommand("create database " + name, server).ExecuteNonQuery();
			}
			string connection = Server + ";Database=" + name;
			using (NpgsqlConnection db = new NpgsqlConnection(connection))
			{
				db.Open();
				string sql = "create schema alpha; create schema beta;"
					+ "create table alpha.items (id int, name text, kind text); create table beta.items (id int, name text, kind text);"
					+ "insert into alpha.items values (1, 'apple', 'fruit'), (2, 'leek', 'veg');"
					+ "insert into beta.items values (1, 'pear', 'fruit'), (2, 'kale', 'veg'), (3, 'fig', 'fruit');"
					+ "create table alpha.extra (n int); insert into alpha.extra values (" + tag + ");";
				if (name == "sgtest_a") sql += "create table beta.extra (n int); insert into beta.extra values (" + tag + ");";
				new NpgsqlCommand(sql, db).ExecuteNonQuery();
			}
			return new PgConnection(name, "Tests|" + folder, connection);
		}

		public void Dispose()
		{
			Form.Invoke(new MethodInvoker(Application.ExitThread));
		}
	}

	[CollectionDefinition("host")]
	public class HostCollection : ICollectionFixture<HostFixture>
	{
	}
}
