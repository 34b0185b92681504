/*
 * Keeps a small floating list of the program's open child windows, one text entry per window, and
 * lets the user bring a window forward by selecting its entry. The entries in listBoxWindows and
 * the forms in formList are parallel lists: the entry at index i names formList[i], so
 * AddAltimeter and WindowClosing each change both lists at the same index. Selecting an entry
 * shows and activates its form, and picking a non-altimeter entry also hides the altimeter
 * windows. The list fades to half opacity when the mouse leaves it or it loses activation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Parrot1
{
    public class dlgWindows : Form
    {
        /// <summary>
        /// Parallel to listBoxWindows.Items by index; the code here that adds or removes in one
        /// list does the same in the other.
        /// </summary>
        public List<Form> formList;
        private bool ignoreSelection;
        private ContextMenu rmc;
        private System.ComponentModel.IContainer components;
        public ListBox listBoxWindows;

        public dlgWindows()
        {
            InitializeComponent();
            formList = new List<Form>();
            ignoreSelection = false;

            // Both menu items share one handler that branches on the item text, so these captions
            // must stay identical to the strings compared in MenuRightClick.
            EventHandler eh = new EventHandler(this.MenuRightClick);
            MenuItem[] menuItems = new MenuItem[]
            {
                new MenuItem("Rename...", eh),
                new MenuItem("Copy to...", eh),
            };
            rmc = new ContextMenu(menuItems);
        }

        public void SelectLast()
        {
            // Setting SelectedIndex raises SelectedIndexChanged at once; the flag makes that
            // handler return early, so the new entry is highlighted without activating its form or
            // hiding altimeters. On an empty list the index is -1, which clears the selection.
            ignoreSelection = true;
            listBoxWindows.SelectedIndex = listBoxWindows.Items.Count - 1;
            ignoreSelection = false;
        }

        /// <summary>
        /// Lists an altimeter dialog. The first one shown places this list near the top right of
        /// the main form, and the parameter window just below it.
        /// </summary>
        public void AddAltimeter(Form f, string text)
        {
            if (!Visible)
            {
                Point position = new Point();
                // Example: main form at X 100, width 1000, this list 359 wide gives 100 + 1000 -
                // 359 - 20 = 721, leaving a margin of 1/50 of the main form's width at its right
                // edge.
                position.X = Form1.topForm.Location.X + Form1.topForm.Width - Width - (Form1.topForm.Width / 50);
                position.Y = Form1.topForm.Location.Y + (Form1.topForm.Height / 20);
                position = f.PointToScreen(position);
                Location = position;
                Visible = true;

                // X gives the parameter window's right edge the same margin; Y starts from the
                // list's converted Y and adds the list's height plus another 1/20 of the main
                // form's height.
                position.X = Form1.topForm.Location.X + Form1.topForm.Width - Form1.dlgParm.Width - (Form1.topForm.Width / 50);
                position.Y += Height + (Form1.topForm.Height / 20);
                Form1.dlgParm.Location = position;
            }
            listBoxWindows.Items.Add(text);
            formList.Add(f);
            SelectLast();
        }

        void MenuRightClick(object obj, EventArgs ea)
        {
            MenuItem mi = (MenuItem)obj;
            // Acts on the active MDI child and its own entry; with no graph active there is
            // nothing to rename or copy.
            parrotGraph g = Form1.topForm.ActiveMdiChild as parrotGraph;
            if (g == null)
                return;
            if (mi.Text == "Rename...")
            {
                string fn = g.Rename();
                if (fn.Length > 0)
                {
                    // Keeps only the file name: "/f/a.fl" gives "a.fl". With no separator, p is
                    // 0 and the whole string is kept.
                    int p = fn.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1;
                    string s = fn.Substring(p);
                    listBoxWindows.Items[formList.IndexOf(g)] = "Flight: " + s;
                }
            }
            else if (mi.Text == "Copy to...")
            {
                g.CopyTo();
            }
        }

        public bool IsAltimeterConnected(string name)
        {
            string altimeterEntry = "Altimeter: " + name;
            // FindStringExact matches the whole text case-insensitively and returns the first
            // match.
            int k = listBoxWindows.FindStringExact(altimeterEntry);
            if (k >= 0)
            {
                // ignoreSelection is false here, so this also runs
                // listBoxWindows_SelectedIndexChanged for the entry.
                listBoxWindows.SelectedIndex = k;
                formList[k].Visible = true;
                formList[k].Focus();
                return true;
            }
            return false;
        }

        public void HideAltimeters()
        {
            int i = 0;
            // i counts items alongside the foreach so it indexes formList in step. Contains is
            // case-sensitive and matches "Altimeter" anywhere in the text, not only as the prefix.
            foreach (string item in listBoxWindows.Items)
            {
                if (item.Contains("Altimeter"))
                {
                    formList[i].Visible = false;
                }
                i++;
            }
        }

        public void WindowClosing(Form f)
        {
            int i = 0;
            foreach (Form fc in formList)
            {
                // The break is needed: continuing the foreach after RemoveAt would throw
                // InvalidOperationException. Only the first match is removed, and a form not in
                // the list leaves both lists unchanged.
                if (fc.Handle == f.Handle)
                {
                    listBoxWindows.Items.RemoveAt(i);
                    formList.RemoveAt(i);
                    break;
                }
                i++;
            }
        }

        private void listBoxWindows_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ignoreSelection) return;

            int k = listBoxWindows.SelectedIndex;
            // SelectedIndex is -1 when the selection is cleared, for example when the selected
            // entry is removed.
            if (k < 0) return;
            Form f = formList[k];
            f.Visible = true;
            f.Activate();
            
            if (!listBoxWindows.Items[k].ToString().Contains("Altimeter"))
                HideAltimeters();
        }

        /// <summary>
        /// These handlers keep the list fully opaque while hovered or active and fade it to half
        /// when the mouse leaves or it loses activation; the list box's MouseLeave uses the same
        /// fade handler.
        /// </summary>
        private void dlgWind_MouseEnter(object sender, EventArgs e)
        {
            this.Opacity = 1.0;
        }

        private void dlgWind_MouseLeave(object sender, EventArgs e)
        {
            this.Opacity = 0.5;
        }

        private void dlgWind_MouseMove(object sender, MouseEventArgs e)
        {
            this.Opacity = 1.0;
        }

        private void listBoxWindows_MouseMove(object sender, MouseEventArgs e)
        {
            this.Opacity = 1.0;
        }

        private void dlgWind_Enter(object sender, EventArgs e)
        {
            this.Opacity = 1.0;
        }

        private void dlgWind_Activated(object sender, EventArgs e)
        {
            this.Opacity = 1.0;
        }

        private void dlgWind_Deactivate(object sender, EventArgs e)
        {
            this.Opacity = 0.5;
        }

        private void dlgWind_Leave(object sender, EventArgs e)
        {
            this.Opacity = 0.5;
        }

        private void dlgWindows_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void listBoxWindows_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                Point p = new Point(e.X, e.Y);
                // The point is in the list box's coordinates; the entry under the pointer is not
                // selected first.
                rmc.Show((Control)sender, p);
            }
        }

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
            this.listBoxWindows = new ListBox();
            this.SuspendLayout();
            // 
            // listBoxWindows
            // 
            this.listBoxWindows.Dock = DockStyle.Fill;
            this.listBoxWindows.FormattingEnabled = true;
            this.listBoxWindows.Location = new Point(0, 0);
            this.listBoxWindows.Name = "listBoxWindows";
            this.listBoxWindows.Size = new Size(359, 173);
            this.listBoxWindows.TabIndex = 0;
            this.listBoxWindows.SelectedIndexChanged += new EventHandler(this.listBoxWindows_SelectedIndexChanged);
            this.listBoxWindows.MouseMove += new MouseEventHandler(this.listBoxWindows_MouseMove);
            this.listBoxWindows.MouseDown += new MouseEventHandler(this.listBoxWindows_MouseDown);
            this.listBoxWindows.MouseLeave += new EventHandler(this.dlgWind_MouseLeave);
            // 
            // dlgWindows
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new Size(359, 173);
            this.ControlBox = false;
            this.Controls.Add(this.listBoxWindows);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "dlgWindows";
            this.Opacity = 0.5;
            this.ShowInTaskbar = false;
            this.Text = "Windows";
            this.Deactivate += new EventHandler(this.dlgWind_Deactivate);
            this.MouseEnter += new EventHandler(this.dlgWind_MouseEnter);
            this.Activated += new EventHandler(this.dlgWind_Activated);
            this.Enter += new EventHandler(this.dlgWind_Enter);
            this.Leave += new EventHandler(this.dlgWind_Leave);
            this.MouseLeave += new EventHandler(this.dlgWind_MouseLeave);
            this.FormClosing += new FormClosingEventHandler(this.dlgWindows_FormClosing);
            this.MouseMove += new MouseEventHandler(this.dlgWind_MouseMove);
            this.ResumeLayout(false);
        }
    }
}
