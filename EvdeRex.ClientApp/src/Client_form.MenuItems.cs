/*
 * Click handlers for the main menu and the tray menu. Most of them open a modal dialog or forward
 * to form helpers such as HideMe, Close(true), SetState and the counter resets. The update item
 * builds its own updater and asks the user; it then either destroys the updater or hooks its
 * progress events and starts the update. The server-test item opens a TEST-mode connection to the
 * configured server without validating the number and password boxes.
 */
#region NAMESPACES

using EvdeRex.ClientApp.International;
using EvdeRex.ClientApp.Properties;
using EvdeRex.Core;
using EvdeRex.Core.Update;
using EvdeRex.Log;
using Talribex.T_Controls;
using Talribex.T_Tools;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion

namespace EvdeRex.ClientApp
{
    public sealed partial class Client_form : Form_MDI_childSpecial
    {
        private void showToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.HideMe(false);
        }

        private void serverOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (ServerSetup_form form = new ServerSetup_form())
            {
                form.ShowDialog();
            }
        }

        private void clientOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (ClientOption_form form = new ClientOption_form())
            {
                form.ShowDialog();
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The about box takes the product name and version from the application and swaps in
            // the custom logo.
            using(About_Box about = new About_Box(Strings.ABOUT_THE_SOFTWARE, ProductName, "VALTATRO GmbH", Application.ProductVersion, "www.valtatro.example", "2015", false))
            {
                about.AlternativeLogoImage = Properties.Resources_custom.LOGO;
                about.ShowDialog();
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close(true);
        }        

        private void hideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.HideMe(true);
        }                

        private void clearAllItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Rows are removed only from the binding source. The phonebook file keeps them until
            // the user saves, which is why the reminder follows.
            if (Talribex.T_Controls.Utility.T_WarningMessageAccepted(International.Strings.QUESTION_CLEAN_ALL_DATA, International.Strings.LABEL_WARNING))
            {
                foreach (var item in this.plantsBindingSource)
                {
                    this.plantsBindingSource.Remove(item);
                }
                TLogger.Info("All data erased by user request");
                T_messageBox.Show(Strings.REMEMBER_TO_SAVE, Strings.LABEL_WARNING, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Warning);
            }
        }

        private void softwareUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new updater is created for each click. The check returns a pair: Item1 is the
            // version shown to the user and Item2 is the update type, where PRERELEASE adds a
            // marker to the question.
            this.updater = new EvdeRex_update(Constants.APP_CODE_CLIENT, canGetPrerelease, mustForceUpdate);
            var ver = updater.CheckUpdatedVersionPresence();
            if (ver.Item2 != Enum_updateType.NO_UPDATE)
            {
                if (T_messageBox.Show(String.Format(Strings.UPDATE_QUESTION_WHEN_UPDATE_PRESENT + ((ver.Item2 == Enum_updateType.PRERELEASE)? " (prerelease)" : ""), ver.Item1), Strings.LABEL_INFORMATION, T_MsgBoxButtons.YesNo, T_MsgBoxIcon.Question) == DialogResult.Yes)
                {
                    // Cancelling the folder dialog still goes on with the update, using the
                    // updater's own destination.
                    using (FolderBrowserDialog fbd = new FolderBrowserDialog() { Description = Strings.UPDATE_FOLDERBROWSER_DESCRIPTION })
                    {
                        if (fbd.ShowDialog() == DialogResult.OK)
                        {
                            updater.SetDownloadDestinationFolder = fbd.SelectedPath;
                        }
                    }
                }
                else 
                {
                    // Declining destroys the updater before any event is hooked, so nothing stays
                    // subscribed to it.
                    T_tools.Destroy(ref updater);
                    return;
                }
                // The events are hooked before UpdateApplication, so the start, message, percent
                // and done notifications reach the form.
                updater.UpdateDoneEvent += new GenericDataHandler<bool>(updater_UpdateDoneEvent);
                updater.UpdateMessageEvent += new GenericDataHandler<Enum_updateMessage>(updater_UpdateMessageEvent);
                updater.UpdateStartEvent += new EventHandler(updater_UpdateStartEvent);
                updater.PercentUpdateEvent += new GenericDataHandler<int>(updater_PercentUpdateEvent);                
                updater.UpdateApplication(Constants.APP_CODE_CLIENT);
            }
            else 
            {
                T_messageBox.Show(String.Format(Strings.UPDATE_MSG_NO_UPDATE_AVAILABLE, ver), Strings.LABEL_INFORMATION, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Information);
                T_tools.Destroy(ref updater);                
            }
        }

        private void serverTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String host = GeneralSettings.GetVal<String>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_URI);
            Int32 port = GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT);
            // nocheck is true, so the number and password boxes are not validated for the test. On
            // success the state becomes TRYING_CONNECTION_OUT, but no ring-attempt countdown
            // starts.
            if (this.StartClientConnection(Enum_clientMode.TEST, host, port, true))
            {
                TLogger.Info("Trying connection out");
                SetState(Enum_clientState.TRYING_CONNECTION_OUT);
            }
        }

        private void resetSpeedCountersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clears both the TCP traffic counters and the speed snapshots, so the boxes restart
            // from zero.
            ResetDataBoxes();
            ResetSpeedBoxes();
        }

        private void exportDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var form = new ExportData_form(this.archiveDataSet, this.xmlFile))
            {
                form.ShowDialog();
                if (form.ExportSuccessful)
                {
                    // The export dialog's dataset is copied and rebound so the grid shows it, but
                    // it reaches the file only when the user saves.
                    this.archiveDataSet = (ArchiveDataSet)form.NewDataset.Copy();
                    this.plantsBindingSource.DataSource = this.archiveDataSet;
                    T_messageBox.Show(Strings.REMEMBER_TO_SAVE, Strings.LABEL_WARNING, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Warning);
                }
            }
        }

        private void connectionSpeedToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            this.groupBox_counter.Visible = connectionSpeedToolStripMenuItem.Checked;
            // Showing the counters while ONLINE starts the timer; hiding them leaves the timer as
            // it is.
            if (this.groupBox_counter.Visible && clientState == Enum_clientState.ONLINE)
                packetCounterTimer.Start();
        }        
    }
}
