using System;
using System.Configuration.Install;
using System.ComponentModel;
using System.Security.Principal;
using System.Security.AccessControl;
using System.IO;
using Talribex.T_Tools;

namespace EvdeRex.ClientApp
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds the permissions on the directory.
        /// </summary>
        /// <param name="filepath">The filepath.</param>
        /// <param name="sidType">Type of the SID.</param>
        /// <param name="allow">The allowed rights.</param>
        static void ReplacePermissions(string filepath, WellKnownSidType sidType, FileSystemRights allow)
        {
            var sid = new SecurityIdentifier(sidType, null);
            var dir = new DirectoryInfo(filepath);
            var acl = dir.GetAccessControl();

            acl.AddAccessRule(new FileSystemAccessRule(sid, allow, InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow));
            acl.AddAccessRule(new FileSystemAccessRule(sid, allow, InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));

            dir.SetAccessControl(acl);
        }

        private void ProjectInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            string filepath = System.IO.Path.GetFullPath(Context.Parameters["assemblypath"]);
            ReplacePermissions(Path.GetDirectoryName(filepath), WellKnownSidType.BuiltinUsersSid, FileSystemRights.FullControl);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                T_tools.Destroy(ref components);
            }
            base.Dispose(disposing);
        }
    }
}
