/*
 * Deletes a data file kept beside the installed assembly when the product is uninstalled. The
 * constructor wires one handler before and one after the uninstall, each removing the same file
 * only if it exists.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Security.Principal;

namespace DaltaTec
{
    /// <summary>
    /// The attribute marks this installer to be run by the installation tools.
    /// </summary>
    [System.ComponentModel.RunInstallerAttribute(true)]
    public class InstallerClass : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components;

        public InstallerClass()
        {
            this.BeforeUninstall += new InstallEventHandler(InstallerClass_BeforeUninstall);
            this.AfterUninstall += new InstallEventHandler(InstallerClass_AfterUninstall);
        }

        private void InstallerClass_AfterUninstall(object sender, InstallEventArgs e)
        {
            // The path is built from the folder holding the running assembly, so the file is
            // looked for wherever the product was installed.
            string strLocalData = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\sysWriter.ralvinix";
            if (File.Exists(strLocalData))
            {
                File.Delete(strLocalData);
            }
        }

        private void InstallerClass_BeforeUninstall(object sender, InstallEventArgs e)
        {
            string strLocalData = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\sysWriter.ralvinix";
            if (File.Exists(strLocalData))
            {
                File.Delete(strLocalData);
            }
        }

        /// <summary>
        /// Releases the container only on an explicit dispose, then defers to the base installer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
