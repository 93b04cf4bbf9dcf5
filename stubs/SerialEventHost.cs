/*
 * Stand-in for the serial event thread of Windows, for running the program under Mono, which never
 * raises SerialPort.DataReceived. It loads the built exe, raises DataReceived (through SerialPort's
 * internal OnDataReceived) on each open SerialPort field of the program's open forms whenever
 * bytes wait, as Windows does, and runs the program's own entry point on its main thread.
 * Before that it assigns each of the program's settings its own value: Mono's settings provider
 * writes a setting still at its default as an empty value on Save(), and reads it back as "".
 *
 *     MONO_PATH=<output folder> mono SerialEventHost.exe DranoLor.exe
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

static class SerialEventHost
{
    const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    static void RaiseDataReceived()
    {
        MethodInfo onData = typeof(SerialPort).GetMethod("OnDataReceived", ANY, null, new Type[] { typeof(SerialDataReceivedEventArgs) }, null);
        object[] args = { Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), ANY, null, new object[] { SerialData.Chars }, null) };

        while (true)
        {
            Thread.Sleep(10);
            try
            {
                List<Form> forms = new List<Form>();
                foreach (Form form in Application.OpenForms)
                {
                    forms.Add(form);
                }
                foreach (Form form in forms)
                {
                    foreach (FieldInfo field in form.GetType().GetFields(ANY))
                    {
                        SerialPort port = (typeof(SerialPort) == field.FieldType) ? (SerialPort)field.GetValue(form) : null;
                        if ((null != port) && port.IsOpen && (0 < port.BytesToRead))
                        {
                            onData.Invoke(port, args);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
            }
        }
    }

    [STAThread]
    static void Main(string[] argv)
    {
        Assembly program = Assembly.LoadFrom(argv[0]);
        foreach (Type type in program.GetTypes())
        {
            if (typeof(ApplicationSettingsBase).IsAssignableFrom(type))
            {
                ApplicationSettingsBase settings = (ApplicationSettingsBase)type.GetProperty("Default").GetValue(null, null);
                foreach (SettingsProperty property in settings.Properties)
                {
                    settings[property.Name] = settings[property.Name];
                }
            }
        }
        Thread events = new Thread(RaiseDataReceived);
        events.IsBackground = true;
        events.Start();
        program.EntryPoint.Invoke(null, null);
    }
}
