// Stand-ins for the ASCOM host pieces the project calls (the host program itself is not rebuilt):
// the IFocuserV2 interface, DriverAccess.Focuser, which finds the driver class whose [ProgId]
// matches among the assemblies beside the program and forwards each call to it by reflection, and
// Utilities.Profile, which keeps its values in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ASCOM.DeviceInterface
{
    /// <summary>
    /// The interface declares only part of the ASCOM focuser members, so only those members can be
    /// called through IFocuserV2 here.
    /// </summary>
    public interface IFocuserV2
    {
        bool Connected { get; set; }
        bool Link { get; set; }
        int Position { get; }
        bool IsMoving { get; }
        int MaxStep { get; }
        double StepSize { get; }
        double Temperature { get; }
        bool TempComp { get; set; }
        bool TempCompAvailable { get; }
        void Move(int Position);
        void Halt();
        string Action(string ActionName, string ActionParameters);
    }
}

namespace ASCOM.DriverAccess
{
    using ASCOM.DeviceInterface;

    /// <summary>
    /// Creates the driver class registered under a ProgId and forwards every member to it. A
    /// driver exception reaches the caller as a TargetInvocationException whose InnerException
    /// is the driver's own exception.
    /// </summary>
    public class Focuser : IFocuserV2, IDisposable
    {
        private readonly object driver;

        public Focuser(string progId)
        {
            ProgId = progId;
            // The driver class is looked up by its ProgIdAttribute in the program folder's .dll
            // and .exe files, and the first match in the file order is used. ASCOM's DriverAccess
            // instead creates the COM object registered under the ProgId.
            Type type = FindDriverType(progId);
            if (type == null)
                throw new ArgumentException("No driver is registered with the ProgId " + progId);
            driver = Activator.CreateInstance(type);
        }

        public string ProgId { get; private set; }

        private static Type FindDriverType(string progId)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var files = Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe"));
            foreach (var file in files)
            {
                Assembly assembly;
                try { assembly = Assembly.LoadFrom(file); }
                catch (Exception e) when (e is BadImageFormatException || e is FileLoadException) { continue; }
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types)
                {
                    var attribute = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
                    if (attribute != null && attribute.Value == progId)
                        return type;
                }
            }
            return null;
        }

        private T Get<T>(string name)
        {
            return (T)driver.GetType().GetProperty(name).GetValue(driver, null);
        }

        private void Set(string name, object value)
        {
            driver.GetType().GetProperty(name).SetValue(driver, value, null);
        }

        private object Call(string name, params object[] args)
        {
            return driver.GetType().GetMethod(name).Invoke(driver, args);
        }

        public bool Connected { get { return Get<bool>("Connected"); } set { Set("Connected", value); } }
        public bool Link { get { return Get<bool>("Link"); } set { Set("Link", value); } }
        public int Position { get { return Get<int>("Position"); } }
        public bool IsMoving { get { return Get<bool>("IsMoving"); } }
        public int MaxStep { get { return Get<int>("MaxStep"); } }
        public double StepSize { get { return Get<double>("StepSize"); } }
        public double Temperature { get { return Get<double>("Temperature"); } }
        public bool TempComp { get { return Get<bool>("TempComp"); } set { Set("TempComp", value); } }
        public bool TempCompAvailable { get { return Get<bool>("TempCompAvailable"); } }
        public void Move(int Position) { Call("Move", Position); }
        public void Halt() { Call("Halt"); }
        public string Action(string ActionName, string ActionParameters) { return (string)Call("Action", ActionName, ActionParameters); }

        public void Dispose()
        {
            var disposable = driver as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }
    }
}

namespace ASCOM.Utilities
{
    /// <summary>
    /// The ASCOM profile: values per device type, driver and name, kept in one file so that they
    /// survive a restart.
    /// </summary>
    public class Profile
    {
        private static readonly object fileLock = new object();

        /// <summary>The file the profile is kept in.</summary>
        public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ASCOM", "Profile.txt");

        public string DeviceType { get; set; }

        private string Key(string driverId, string name, string subKey)
        {
            return string.Join("\t", new[] { DeviceType ?? "", driverId, subKey ?? "", name }.Select(Uri.EscapeDataString));
        }

        private static Dictionary<string, string> Load()
        {
            var values = new Dictionary<string, string>();
            if (File.Exists(FilePath))
            {
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    int split = line.LastIndexOf('\t');
                    if (split > 0)
                        values[line.Substring(0, split)] = Uri.UnescapeDataString(line.Substring(split + 1));
                }
            }
            return values;
        }

        /// <summary>
        /// When nothing is stored, defaultValue is returned and nothing is written. ASCOM's Profile
        /// also writes the default into the profile.
        /// </summary>
        public string GetValue(string driverId, string name, string subKey, string defaultValue)
        {
            lock (fileLock)
            {
                string value;
                return Load().TryGetValue(Key(driverId, name, subKey), out value) ? value : defaultValue;
            }
        }

        public void WriteValue(string driverId, string name, string value)
        {
            lock (fileLock)
            {
                var values = Load();
                values[Key(driverId, name, "")] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllLines(FilePath, values.Select(v => v.Key + "\t" + Uri.EscapeDataString(v.Value ?? "")));
            }
        }
    }
}
