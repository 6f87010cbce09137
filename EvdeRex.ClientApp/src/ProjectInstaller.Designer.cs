namespace EvdeRex.ClientApp
{
    partial class ProjectInstaller
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.ProjectInstaller_AfterInstall);
        }
    }
}
