using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using StubServer;
using Xunit;

namespace RalbeTo.Tests
{
    // One run of the program as a rep meets it: the company's servers (stubs/StubServer) on free
    // loopback ports, and the app started by the launcher on a new device folder, pointed at them by
    // the settings. Steps drive the console screen with its commands.
    public sealed class AppRun : IDisposable
    {
        public readonly string Root = Directory.CreateTempSubdirectory("ralbeto-run").FullName;
        public readonly StubServerHost Server;
        public LauncherSession App;
        readonly Dictionary<string, string> env;
        readonly StringBuilder transcript = new StringBuilder();

        public AppRun(string deviceId = "358240051111110", Action<JObject> seed = null, string androidVersion = "10")
        {
            Server = StubServerHost.StartAsync(Path.Combine(Root, "server")).GetAwaiter().GetResult();
            if (seed != null)
                EditServer(seed);
            env = new Dictionary<string, string>
            {
                ["RALBETO_DEVICE_ID"] = deviceId,
                ["RALBETO_DEVICE_SERVICE_URL"] = Server.DeviceServiceUrl,
                ["RALBETO_SMTP_HOST"] = "localhost",
                ["RALBETO_SMTP_PORT"] = Server.SmtpPort.ToString(),
                ["RALBETO_NETWORK"] = "up",
                ["RALBETO_CAMERA_IMAGE"] = CameraImage,
                ["RALBETO_ANDROID_VERSION"] = androidVersion,
            };
            Launch();
        }

        public string Tmedb => Path.Combine(Root, "device", "files", "TMEDB");

        /// <summary>The image file the camera hands back; until a test writes it there is no camera.</summary>
        public string CameraImage => Path.Combine(Root, "camera.png");

        /// <summary>Starts the app (again) on the same device folder.</summary>
        public void Launch()
        {
            App?.Dispose();
            App = LauncherSession.Start(Path.Combine(Root, "device"), env);
            transcript.Append(App.StartOutput);
        }

        /// <summary>Runs the commands in order; returns what the screen printed.</summary>
        public string Do(params string[] commands)
        {
            var output = new StringBuilder();
            foreach (string command in commands)
                output.Append(App.Send(command));
            transcript.Append(output);
            return output.ToString();
        }

        /// <summary>Lets the app run until the screen shows <paramref name="text"/>.</summary>
        public string WaitFor(string text, int seconds = 60)
        {
            var output = new StringBuilder();
            for (int i = 0; i < seconds && !App.Screen.Contains(text) && !App.Ended; i++)
                output.Append(Do("wait 1"));
            Assert.True(App.Screen.Contains(text), "the screen never showed " + text + "\n" + App.Screen);
            return output.ToString();
        }

        /// <summary>The current page line, e.g. "== page MenuPage".</summary>
        public void AssertPage(string page)
        {
            Assert.Contains("== page " + page + " ", App.Screen);
        }

        /// <summary>The rows of one type in the device's database folder (field names as stored).</summary>
        public List<JObject> DeviceRows(string type)
        {
            string file = Path.Combine(Tmedb, "TORVANEX." + type + ".json");
            return File.Exists(file) ? ((JArray)JObject.Parse(File.ReadAllText(file))["rows"]).Cast<JObject>().ToList() : new List<JObject>();
        }

        /// <summary>The live rows of one type on the sync server (property names).</summary>
        public List<JObject> ServerRows(string type)
        {
            var rows = (JArray)JObject.Parse(File.ReadAllText(Server.SyncDataFile))["rows"]["TORVANEX." + type];
            return rows == null ? new List<JObject>() : rows.Where(r => !(bool)r["deleted"]).Select(r => (JObject)r["values"]).ToList();
        }

        /// <summary>Changes the sync server's data file (the server reads it again).</summary>
        public void EditServer(Action<JObject> edit)
        {
            JObject data = JObject.Parse(File.ReadAllText(Server.SyncDataFile));
            edit(data);
            File.WriteAllText(Server.SyncDataFile, data.ToString());
        }

        /// <summary>First launch: the first-time sync page registers the device and downloads the data; ends on the login page.</summary>
        public void FirstTimeSync()
        {
            WaitFor("Perform first time Synchronization", 20);
            Do("answer Ok", "tap btnRegister", "wait 2", "tap btnSync");
            WaitFor("Successfully Completed");
            Do("answer Ok");
            AssertPage("cntLogin");
        }

        /// <summary>Types the user name and password and taps Login.</summary>
        public string Login(string user = "rep1", string password = "pass1")
        {
            return Do("type usernameEntry " + user, "type passwordEntry " + password, "tap btnLogin", "wait 1");
        }

        /// <summary>From the first launch through login and the initial sync to the menu.</summary>
        public void ToMenu()
        {
            FirstTimeSync();
            Login();
            WaitFor("Perform initial synchronization", 10);
            Do("answer Ok", "wait 1", "tap btnIniSync");
            WaitFor("== page MenuPage");
            Do("answer Ok");
        }

        /// <summary>On the menu: opens the outlet of list row <paramref name="row"/> and starts a new call there; ends on the first summary page.</summary>
        public void MakeCall(int row)
        {
            Do("row listViewPOT " + row, "tap btnOpening", "answer Ok");
            AssertPage("cntOpenning");
        }

        public void Dispose()
        {
            App?.Dispose();
            Server.DisposeAsync().AsTask().GetAwaiter().GetResult();
            File.WriteAllText(Path.Combine(Root, "transcript.txt"), transcript.ToString());
        }
    }
}
