using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Timers;
using System.Windows.Forms;

namespace KimtToo.VisualReactive
{
    /// <summary>
    /// Simple States Management
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [System.Diagnostics.DebuggerStepThrough]
    public static class VSReactive<T>
    {
        /// <summary>
        /// Bind the state to an Event
        ///         Button myButton = new Button();
        ///
        ///         myButton.Click += VSReactive<string>.BindEvent("buttonfighter", "the fighter from SF II"); //Event is added
        ///         VSReactive<string>.Subscribe("buttonfighter", new Action<string>(state =>
        ///            {
        ///                myButton.Text = state;
        ///            }), true); //State is added
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="stateValue"></param>
        /// <returns></returns>
        public static EventHandler BindEvent(object stateName, T stateValue)
        {
            return new EventHandler((e, i) => SetState(stateName, stateValue));
        }

        internal static Dictionary<string, T> states = new Dictionary<string, T>();
        internal static Dictionary<string,Action<T>> methods = new Dictionary<string, Action<T>>();
        internal static Dictionary<string, List<Action<T>>> callbacks = new Dictionary<string, List<Action<T>>>();
        internal static Dictionary<string, System.Timers.Timer> timers = new Dictionary<string, System.Timers.Timer>();
        internal static Dictionary<string, List<TextBox>> bindigs = new Dictionary<string, List<TextBox>>();

        /// <summary>
        /// Set the state value by name
        /// <para>Dispatch: if true, analize last state value and the new one, if they are the same the state wont be dispach also the methods</para>
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="state"></param>
        /// <param name="dispatch"></param>
        public static void SetState(object stateName, T state, bool dispatch = true)
        {
            if (states.ContainsKey(stateName.ToString()))
            {
                states[stateName.ToString()] = state;
                foreach (Action<T> callb in callbacks[stateName.ToString()])
                {
                    if (dispatch)
                        callb.Invoke(states[stateName.ToString()]);
                }
                
            }
            else
            {
                states.Add(stateName.ToString(), state);
                if (callbacks.ContainsKey(stateName.ToString()))
                {
                    foreach (Action<T> callb in callbacks[stateName.ToString()])
                    {
                        if (dispatch)
                            callb.Invoke(states[stateName.ToString()]);
                    }
                }
                else
                {
                    callbacks.Add(stateName.ToString(), new List<Action<T>>());
                }
            }
        }

        /// <summary>
        ///  Subscribe a method to a state
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="method"></param>
        public static void SubscribeMethod(object stateName,Action<T> method)
        {
            if (methods.ContainsKey(stateName.ToString()))
            {
                methods[stateName.ToString()] = method;
            }
            else
            {
                methods.Add(stateName.ToString(), method);
            }
        }
        /// <summary>
        /// UnSubscribe the method subcribed
        /// </summary>
        /// <param name="stateName"></param>
        public static void UnSubscribeMethod(object stateName)
        {
            if (methods.ContainsKey(stateName.ToString()))
            {
               methods.Remove(stateName.ToString());
            }
        }

        /// <summary>
        /// Invoke Method Subscribed
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="arg"></param>
        public static void InvokeMethod(object stateName,T arg)
        {
            if (methods.ContainsKey(stateName.ToString()))
            {
                methods[stateName.ToString()].Invoke(arg);
            }
        }
        /// <summary>
        /// Subscribe a new methods that executes whe state update
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="callBack"></param>
        public static void Subscribe(object stateName, Action<T> callBack, bool dispatch = true)
        {
            if (callbacks.ContainsKey(stateName.ToString()))
            {            
                List<Action<T>> _funcs;
                _funcs = callbacks[stateName.ToString()];
                _funcs.Add(callBack);
                callbacks[stateName.ToString()] = _funcs;              
                if (dispatch)
                {
                    if (states.ContainsKey(stateName.ToString()))
                        callBack.Invoke(states[stateName.ToString()]);
                }
            }
            else
            {
                List<Action<T>> _funcs = new List<Action<T>>() { callBack };
                callbacks.Add(stateName.ToString(), _funcs);
            }
        }

        /// <summary>
        /// The changes of the Control is broadcast to all methods subscribed
        /// <para>A invisible textbox is added to the control parent to listen the control changes in Text property</para>
        /// </summary>
        /// <param name="SourceControl"></param>
        /// <param name="propertyName"></param>
        /// <param name="stateName"></param>
        public static void Broadcast(Control SourceControl, string propertyName, object stateName)
        {
            TextBox binder = new TextBox();            
            binder.Top = -1000;
            binder.Size = new Size(0, 0);
            SourceControl.Parent.Controls.Add(binder);
            binder.DataBindings.Add("Text",SourceControl, propertyName);
            if (bindigs.ContainsKey(stateName.ToString()))
            {
                bindigs[stateName.ToString()].Add(binder);
            }
            else
            {
                bindigs.Add(stateName.ToString(), new List<TextBox>() { binder });
            }
            binder.TextChanged += (s, e) =>
            {  
                SetState(stateName.ToString(), (T)Convert.ChangeType(binder.Text, typeof(T)));
            };
        }

        /// <summary>
        /// Combine brocadcast and subcribe in one.
        /// this method broadcast the changes of the control to all subscriptor methods
        /// </summary>
        /// <param name="SourceControl"></param>
        /// <param name="propertyName"></param>
        /// <param name="stateName"></param>
        /// <param name="callBack"></param>
        public static void BroadSub(Control SourceControl, string propertyName, object stateName, Action<T> callBack)
        {
            Broadcast(SourceControl, propertyName, stateName);
            Subscribe(stateName, callBack);
        }


        /// <summary>
        /// Dispose the state, all methods, and removes subscriptions and timer
        /// </summary>
        /// <param name="stateName"></param>
        public static void Dispose(object stateName)
        {
            if (states.ContainsKey(stateName.ToString()))
            {
                states.Remove(stateName.ToString());
            }

            if (callbacks.ContainsKey(stateName.ToString()))
            {
                callbacks.Remove(stateName.ToString());
            }

            if (methods.ContainsKey(stateName.ToString()))
            {
                methods.Remove(stateName.ToString());
            }

            if (VSReactive<int>.timers.ContainsKey(stateName.ToString()))
            {
                VSReactive<int>.timers[stateName.ToString()].Dispose();
                VSReactive<int>.timers.Remove(stateName.ToString());
            }
        }

        /// <summary>
        /// Mute the Broadcast, and it Crear the subscriptions
        /// <para> Every broadcast now wont be broadcast to subcriptors methods</para>
        /// </summary>
        /// <param name="stateName"></param>
        public static void MuteBroadcast(object stateName)
        {
            if (bindigs.ContainsKey(stateName.ToString()))
            {
                foreach(TextBox bind in bindigs[stateName.ToString()])
                {
                    bind.DataBindings.Clear();
                    bind.Dispose();
                }
                bindigs[stateName.ToString()].Clear();
            }
            if (callbacks.ContainsKey(stateName.ToString()))
            {
                callbacks[stateName.ToString()].Clear();
            }
        }

        /// <summary>
        /// Get the State value by the provided name
        /// </summary>
        /// <param name="stateName"></param>
        /// <returns></returns>
        public static T GetState(object stateName)
        {
            return states[stateName.ToString()];
        }


        /// <summary>
        /// Call a method by a intervar in miliseconds
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="stateInterval"></param>
        /// <param name="method"></param>
        public static void SetInterval(object stateName, int stateInterval, Action<T> method)
        {
            VSReactive<int>.SetState(stateName.ToString(), stateInterval);
            System.Timers.Timer t = new System.Timers.Timer();
            VSReactive<int>.timers.Add(stateName.ToString(), t);
            t.Interval = stateInterval;
            t.Enabled = true;
            t.Elapsed += (e, i) => method.Invoke(states[stateName.ToString()]);
            VSReactive<int>.Subscribe(stateName, interval =>
            {
                if (VSReactive<int>.timers.ContainsKey(stateName.ToString()))
                {
                    if (interval > 0)
                    {
                        VSReactive<int>.timers[stateName.ToString()].Interval = interval;
                        VSReactive<int>.timers[stateName.ToString()].Enabled = true;
                    }
                    else
                    {
                        VSReactive<int>.timers[stateName.ToString()].Interval = 1;
                        VSReactive<int>.timers[stateName.ToString()].Enabled = false;
                    }
                }
            });
        }
    }

    /// <summary>
    /// General Functions
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public class VSReactive
    {
        /// <summary>
        /// Create binder, only for internal purposes
        /// </summary>
        /// <typeparam name="T"></typeparam>
        [System.ComponentModel.Bindable(true)]
        internal class DataBinder<T> : UserControl, System.ComponentModel.INotifyPropertyChanged
        {
            private T data;
            [System.ComponentModel.Bindable(true)]
            public T Data
            {
                get { return data; }
                set
                {
                    data = value;
                    NotifyPropertyChanged("Data");
                    DataChanged(this, new EventArgs());
                }

            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            public event EventHandler DataChanged;


            private void NotifyPropertyChanged(string propertyName)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Transform any object to a string
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ObjectToString(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, obj);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Transfrom a string with a Binary to object
        /// <para>Only string, a primitive type, decimal or DateTime is read back; any other type throws SerializationException</para>
        /// </summary>
        /// <param name="base64String"></param>
        /// <returns></returns>
        public static object StringToObject(string base64String)
        {
            byte[] bytes = Convert.FromBase64String(base64String);
            using (MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length))
            {
                ms.Write(bytes, 0, bytes.Length);
                ms.Position = 0;
                return new BinaryFormatter() { Binder = new StateBinder() }.Deserialize(ms);
            }
        }

        /// <summary>
        /// Binds only string, the primitive types, decimal and DateTime (the values Broadcast turns a control's text into)
        /// </summary>
        internal class StateBinder : SerializationBinder
        {
            private static readonly Type[] types = { typeof(bool), typeof(char), typeof(sbyte), typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
                typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(DateTime), typeof(string) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (Type type in types)
                {
                    if (type.FullName == typeName)
                        return type;
                }
                throw new SerializationException("Type not allowed: " + typeName);
            }
        }
    }
}
