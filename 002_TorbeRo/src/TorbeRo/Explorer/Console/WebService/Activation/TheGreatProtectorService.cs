using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace TorbeRo.Explorer.Console.WebService.Activation
{
    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void CanActivateWithThisVersionCompletedEventHandler(object sender, CanActivateWithThisVersionCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void ReleaseActivationKeyCompletedEventHandler(object sender, ReleaseActivationKeyCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void GetActivationKeyCompletedEventHandler(object sender, GetActivationKeyCompletedEventArgs e);

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public class GetActivationKeyCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetActivationKeyCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("wsdl", "2.0.50727.3038")]
    [DesignerCategory("code")]
    public class CanActivateWithThisVersionCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal CanActivateWithThisVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (bool)this.results[0];
            }
        }

        public int errorCode
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (int)this.results[1];
            }
        }

        public string lastVersionAvailable
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[2];
            }
        }

        public DateTime dateMaintenanceTill
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (DateTime)this.results[3];
            }
        }

        public int currentlyActivated
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (int)this.results[4];
            }
        }

        public int allowedActivation
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (int)this.results[5];
            }
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public class ReleaseActivationKeyCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal ReleaseActivationKeyCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public int Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (int)this.results[0];
            }
        }
    }
}
