using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;

[EditorBrowsable(EditorBrowsableState.Never)]
internal class MyApplication : WindowsFormsApplicationBase
{
    [MethodImpl(
        MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
    [STAThread]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static void Main(string[] args)
    {
        Application.SetCompatibleTextRenderingDefault(WindowsFormsApplicationBase.UseCompatibleTextRendering);
        InstanceProvider.GetApplication().Run(args);
    }

    public MyApplication() : base(AuthenticationMode.Windows)
    {
        IsSingleInstance = false;
        EnableVisualStyles = true;
        SaveMySettingsOnExit = true;
        ShutdownStyle = ShutdownMode.AfterMainFormCloses;
    }

    protected override void OnCreateMainForm()
    {
        MainForm = InstanceProvider.GetForms().GetMainForm();
    }
}

[EditorBrowsable(EditorBrowsableState.Never)]
internal class MyComputer : Microsoft.VisualBasic.Devices.Computer
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public MyComputer()
    {
    }
}

[StandardModule]
[HideModuleName]
internal sealed class InstanceProvider
{
    private static readonly ThreadLocalHolder<MyComputer> computerProvider;
    private static readonly ThreadLocalHolder<MyApplication> applicationProvider;
    private static readonly ThreadLocalHolder<User> userProvider;
    private static ThreadLocalHolder<FormInstances> formsProvider;
    private static readonly ThreadLocalHolder<WebServiceInstances> webServicesProvider;

    static InstanceProvider()
    {
        computerProvider = new ThreadLocalHolder<MyComputer>();
        applicationProvider = new ThreadLocalHolder<MyApplication>();
        userProvider = new ThreadLocalHolder<User>();
        formsProvider = new ThreadLocalHolder<FormInstances>();
        webServicesProvider = new ThreadLocalHolder<WebServiceInstances>();
    }

    internal static MyComputer GetComputer()
    {
        return computerProvider.GetInstance();
    }

    internal static MyApplication GetApplication()
    {
        return applicationProvider.GetInstance();
    }

    internal static User GetUser()
    {
        return userProvider.GetInstance();
    }

    internal static FormInstances GetForms()
    {
        return formsProvider.GetInstance();
    }

    internal static WebServiceInstances GetWebServices()
    {
        return webServicesProvider.GetInstance();
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [MyGroupCollection("System.Windows.Forms.Form", "Create__Instance__", "Dispose__Instance__", "My.MyProject.Forms")]
    internal sealed class FormInstances
    {
        [ThreadStatic]
        private static Hashtable openForms;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public global::Bat_to_Exe_Converter.Form1 MainForm;

        private static T CreateInstance<T>(T instance) where T : Form, new()
        {
            bool SetProjectError(Exception exception)
            {
                ProjectData.SetProjectError(exception);
                return true;
            }

            if ((object)instance != null && !instance.IsDisposed)
            {
                return instance;
            }

            if (openForms != null)
            {
                if (openForms.ContainsKey(typeof(T)))
                {
                    throw new InvalidOperationException(Utils.GetResourceString("WinForms_RecursiveFormCreate", new string[0]));
                }
            }
            else
            {
                openForms = new Hashtable();
            }

            openForms.Add(typeof(T), null);
            try
            {
                return Activator.CreateInstance<T>();
            }
            catch (TargetInvocationException ex) when (SetProjectError(ex) && ex.InnerException != null)
            {
                throw new InvalidOperationException(Utils.GetResourceString("WinForms_SeeInnerException", new string[]
                {
                    ex.InnerException.Message
                }), ex.InnerException);
            }
            finally
            {
                openForms.Remove(typeof(T));
            }
        }

        private void DisposeInstance<T>(ref T instance) where T : Form
        {
            instance.Dispose();
            instance = default(T);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public FormInstances()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool Equals(object o)
        {
            return base.Equals(RuntimeHelpers.GetObjectValue(o));
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Type GetFormType()
        {
            return typeof(FormInstances);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string ToString()
        {
            return base.ToString();
        }

        public global::Bat_to_Exe_Converter.Form1 GetMainForm()
        {
            MainForm = CreateInstance(MainForm);
            return MainForm;
        }

        public void SetMainForm(global::Bat_to_Exe_Converter.Form1 form)
        {
            if ((object)form != MainForm)
            {
                if (form != null)
                {
                    throw new ArgumentException("Property can only be set to Nothing");
                }

                DisposeInstance(ref MainForm);
            }
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [MyGroupCollection("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
    internal sealed class WebServiceInstances
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool Equals(object o)
        {
            return base.Equals(RuntimeHelpers.GetObjectValue(o));
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal Type GetWebServiceType()
        {
            return typeof(WebServiceInstances);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string ToString()
        {
            return base.ToString();
        }

        private static T CreateInstance<T>(T instance) where T : new()
        {
            T result;
            if ((object)instance == null)
            {
                result = Activator.CreateInstance<T>();
            }
            else
            {
                result = instance;
            }

            return result;
        }

        private void DisposeInstance<T>(ref T instance)
        {
            instance = default(T);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public WebServiceInstances()
        {
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [ComVisible(false)]
    internal sealed class ThreadLocalHolder<T> where T : new()
    {
        [ThreadStatic]
        private static T threadStaticValue;

        internal T GetInstance()
        {
            if ((object)threadStaticValue == null)
            {
                threadStaticValue = Activator.CreateInstance<T>();
            }

            return threadStaticValue;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ThreadLocalHolder()
        {
        }
    }
}

[StandardModule]
[HideModuleName]
internal sealed class ResourceProvider
{
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceMan, null))
            resourceMan = new ResourceManager("Bat_to_Exe_Converter.Resources", typeof(ResourceProvider).Assembly);
        return resourceMan;
    }

    internal static CultureInfo GetCulture()
    {
        return resourceCulture;
    }

    internal static void SetCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }
}

[EditorBrowsable(EditorBrowsableState.Advanced)]
internal sealed class AppSettings : ApplicationSettingsBase
{
    private static AppSettings defaultInstance;
    private static bool addedHandler;
    private static object addedHandlerLockObject;

    static AppSettings()
    {
        defaultInstance = (AppSettings)SettingsBase.Synchronized(new AppSettings());
        addedHandlerLockObject = RuntimeHelpers.GetObjectValue(new object());
    }

    public AppSettings()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    private static void AutoSaveSettings(object sender, EventArgs e)
    {
        if (InstanceProvider.GetApplication().SaveMySettingsOnExit)
            SettingsAccess.GetSettings().Save();
    }

    public static AppSettings GetDefaultInstance()
    {
        if (!addedHandler)
        {
            object local = addedHandlerLockObject;
            ObjectFlowControl.CheckForSyncLockOnValueType(local);

            bool lockTaken = false;
            try
            {
                Monitor.Enter(local, ref lockTaken);
                if (!addedHandler)
                {
                    InstanceProvider.GetApplication().Shutdown += new ShutdownEventHandler(AutoSaveSettings);
                    addedHandler = true;
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(local);
            }
        }

        return defaultInstance;
    }
}

[StandardModule]
[HideModuleName]
internal sealed class SettingsAccess
{
    internal static AppSettings GetSettings()
    {
        return AppSettings.GetDefaultInstance();
    }
}
