/*
 * Builds a settings form at run time from a list of items and lets the user edit each one through
 * a modal dialog. SetItems must run first: it checks the items, lays out one title label, State
 * and unit label per item in panel1 by copying the geometry of hidden template controls, and then
 * fills in the current values. Clicking a State opens the editor that matches the item's type.
 * When the editor reports a change, the item has already been updated, the UpdateValues hook runs
 * and every control is refreshed from the items. The items list and dicState are shared by all
 * these steps, and both are indexed by ItemIndex.
 */
namespace RALNORIA.Settings.ItemsForm
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using RALNORIA.Settings.Items;
    using RALNORIA.Settings.OptionForms;
    using RALNORIA.UI;

    public class BasicForm : Form
    {
        /// <summary>
        /// Text shown instead of a number or time when an item is switched off; UpdateFieldRange
        /// also compares the displayed text against it to detect the disabled state.
        /// </summary>
        private const string DISABLE = "Disable";

        /// <summary>
        /// Items in SetItems order, where position always equals ItemIndex, so a State's Tag
        /// indexes straight into this list.
        /// </summary>
        protected List<BaseItem> items;

        /// <summary>
        /// Maps each ItemIndex to the State created for it; CreateForm fills it and UpdateItems
        /// reads it.
        /// </summary>
        protected Dictionary<int, State> dicState;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Hidden template whose position and size set the item-title column and the row height.
        /// </summary>
        private Label lblTitleItemFirst;

        /// <summary>
        /// Hidden template for the value column; the designer never sets its Tag, so value
        /// refreshes skip it.
        /// </summary>
        private State stateFirst;

        /// <summary>
        /// Hidden template used only for its Y position, which gives the gap between rows.
        /// </summary>
        private Label lblTitleLast;

        private Panel panel1;

        /// <summary>
        /// Hidden template for the unit column.
        /// </summary>
        private Label lblDimFirst;

        /// <summary>
        /// Hidden template for the group-title column.
        /// </summary>
        private Label lblTitleGroupFirst;

        /// <summary>
        /// Hidden template for the separator drawn between groups.
        /// </summary>
        private Label lblLine;

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicForm"/> class.
        /// </summary>
        public BasicForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Requires each item's ItemIndex to equal its argument position (the third argument must
        /// have ItemIndex 2), because Tag values and dicState keys index the list directly; any
        /// mismatch throws before a control is built.
        /// </summary>
        protected void SetItems(params BaseItem[] items)
        {
            this.items = items.ToList();

            for (int i = 0; i < this.items.Count; i++)
            {
                if (this.items[i].ItemIndex != i)
                {
                    throw new Exception("Error in 'ItemIndex' in " + this.GetType().ToString());
                }
            }

            // Layout must come before values, since ShowValueInControls fills the States that
            // CreateForm creates.
            this.CreateForm();
            this.ShowValueInControls();
        }

        /// <summary>
        /// Copies the strings returned by SMAH1.EnumInfoBase&lt;T&gt;.GetFieldsDescription for
        /// indexDescription into a new list, in the order returned, ready to serve as
        /// ListItem.Items.
        /// </summary>
        protected static List<string> GenerateListFromEnum<T>(int indexDescription = 0)
            where T : Enum
        {
            var items = new List<string>();

            string[] values = SMAH1.EnumInfoBase<T>.GetFieldsDescription(indexDescription);
            foreach (var s in values)
            {
                items.Add(s);
            }

            return items;
        }
        
        /// <summary>
        /// Places items sorted by GroupIndex, then ItemIndex, so groups appear in ascending order
        /// whatever the argument order. With the designer templates, dy = 24 - 2 - 20 = 2, so each
        /// row is 22 pixels high.
        /// </summary>
        private void CreateForm()
        {
            int dy = this.lblTitleLast.Location.Y - this.lblTitleItemFirst.Location.Y - this.lblTitleItemFirst.Size.Height;
            int dx = this.stateFirst.Location.X - this.lblTitleItemFirst.Location.X - this.lblTitleItemFirst.Size.Width;

            // Hide Ui Component
            this.lblTitleItemFirst.Visible = false;
            this.lblTitleGroupFirst.Visible = false;
            this.lblTitleLast.Visible = false;
            this.lblDimFirst.Visible = false;
            this.stateFirst.Visible = false;
            this.lblLine.Visible = false;

            this.dicState = new Dictionary<int, State>();
            List<BaseItem> sortedItems = this.items.OrderBy(a => a.GroupIndex).ThenBy(a => a.ItemIndex).ToList();
            // Counts rows of items only; the Create methods add the group offsets themselves.
            int index = -1;
            // Starting one below the smallest GroupIndex guarantees that the first item opens a
            // group and gets its title. With no items, First throws InvalidOperationException.
            int key = sortedItems.OrderBy(a => a.GroupIndex).Select(a => a.GroupIndex).First() - 1;
            foreach (BaseItem item in sortedItems)
            {
                index++;
                if (key != item.GroupIndex)
                {
                    // No separator goes above the first group; each later group gets a line in the
                    // blank row before it.
                    if (index != 0)
                    {
                        this.CreateLine(index, item, dx, dy);
                    }

                    key = item.GroupIndex;
                    this.CreateTitle(index, item, dx, dy);
                }

                State stt = this.CreateField(index, item, dx, dy);
                // Keyed by ItemIndex, which SetItems has already made unique, so Add cannot hit a
                // duplicate key.
                this.dicState.Add(item.ItemIndex, stt);
            }
        }
        
        /// <summary>
        /// Puts the separator in the blank row that the GroupIndex offset reserves above a group.
        /// Example: a group with GroupIndex 2 whose first item is index 3 has its field at
        /// (3+2)*22+2 = 112. The line goes at (3+2-1)*22+2 = 90, plus |20-2|/2 = 9, which gives 99
        /// and centres it in that row.
        /// </summary>
        private void CreateLine(int index, BaseItem item, int dx, int dy)
        {
            int x = this.lblLine.Location.X;
            int y = (index + item.GroupIndex - 1) * (this.lblTitleItemFirst.Size.Height + dy) + this.lblTitleItemFirst.Location.Y;
            y += Math.Abs(this.lblTitleGroupFirst.Size.Height - this.lblLine.Size.Height) / 2;

            Label lblLine = new Label();
            lblLine.Location = new Point(x, y);
            lblLine.Name = "lblLine" + index.ToString();
            lblLine.Size = this.lblLine.Size;
            lblLine.TabIndex = 5000 + item.GroupIndex + 1;
            lblLine.Text = string.Empty;
            lblLine.BackColor = this.lblLine.BackColor;
            // Anchored left and right so the line stretches with the panel.
            lblLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.Controls.Add(lblLine);
        }

        /// <summary>
        /// Draws the group title in the left column on the same row as the group's first field,
        /// using the same y formula as CreateField. A group without a title gets no label but still
        /// keeps its blank row and separator.
        /// </summary>
        private void CreateTitle(int index, BaseItem item, int dx, int dy)
        {
            if (string.IsNullOrEmpty(item.GroupTitle))
            {
                return;
            }

            int x = this.lblTitleGroupFirst.Location.X;
            int y = (index + item.GroupIndex) * (this.lblTitleItemFirst.Size.Height + dy) + this.lblTitleItemFirst.Location.Y;
            Label lbl = new Label();
            lbl.Location = new Point(x, y);
            lbl.Name = "lblT" + index.ToString();
            lbl.Size = this.lblTitleGroupFirst.Size;
            lbl.TabIndex = 4000 + item.GroupIndex + 1;
            lbl.Text = item.GroupTitle;
            lbl.TextAlign = ContentAlignment.MiddleLeft;
            lbl.BackColor = SystemColors.ControlLight;
            this.panel1.Controls.Add(lbl);
        }

        /// <summary>
        /// Adds the title label, the clickable State and the unit label on one row at y = (index +
        /// GroupIndex) * 22 + 2. For example, index 0 in group 1 lands at 24, which leaves the row
        /// at 2 blank. The State's entries depend on the item type, and any other type throws.
        /// </summary>
        private State CreateField(int index, BaseItem item, int dx, int dy)
        {
            int x;
            int y = index * (this.lblTitleItemFirst.Size.Height + dy) + this.lblTitleItemFirst.Location.Y + item.GroupIndex*(this.lblTitleItemFirst.Size.Height + dy);
           
            x = this.lblTitleItemFirst.Location.X;
            Label lblItem = new Label();
            lblItem.Location = new Point(x, y);
            lblItem.Name = "lbl" + index.ToString();
            lblItem.Size = this.lblTitleItemFirst.Size;
            lblItem.TabIndex = index * 3;
            lblItem.Text = item.Title;
            lblItem.TextAlign = ContentAlignment.MiddleRight;
            this.panel1.Controls.Add(lblItem);

            x = this.stateFirst.Location.X;
            State stt = new State();
            stt.Location = new Point(x, y);
            stt.Name = "stt" + index.ToString();
            stt.Size = this.stateFirst.Size;
            stt.TabIndex = (index * 3) + 1;
            // Tag carries ItemIndex so the click and refresh handlers can find the item.
            stt.Tag = item.ItemIndex;
            stt.Text = string.Empty;
            stt.Click += this.State_Click;
            // Text, range and time items need one entry whose text is rewritten with the value. A
            // list item gets one entry per option, so StateIndex can pick among them.
            if (item is TextItem)
            {
                stt.Items.Add(new StateConfig()
                {
                    BackColor = SystemColors.Info,
                    ForeColor = SystemColors.InfoText,
                    Text = string.Empty
                });
            }
            else if (item is RangeItem)
            {
                stt.Items.Add(new StateConfig()
                {
                    BackColor = SystemColors.Info,
                    ForeColor = SystemColors.InfoText,
                    Text = string.Empty
                });
            }
            else if (item is ListItem)
            {
                var listItem = item as ListItem;
                for (int i = 0; i < listItem.Items.Count; i++)
                {
                    stt.Items.Add(new StateConfig()
                    {
                        BackColor = SystemColors.Info,
                        ForeColor = SystemColors.InfoText,
                        Text = listItem.Items[i]
                    });
                }
            }
            else if (item is HourMinuteItem)
            {
                stt.Items.Add(new StateConfig()
                {
                    BackColor = SystemColors.Info,
                    ForeColor = SystemColors.InfoText,
                    Text = string.Empty
                });
            }
            else
            {
                throw new Exception("Item not support: " + item.GetType()?.ToString());
            }

            // Starts on the first entry; ShowValueInControls sets the real value afterwards.
            stt.StateIndex = 0;
            this.panel1.Controls.Add(stt);

            x = this.lblDimFirst.Location.X;
            lblItem = new Label();
            lblItem.Location = new Point(x, y);
            lblItem.Name = "dim" + index.ToString();
            lblItem.Size = this.lblDimFirst.Size;
            lblItem.TabIndex = (index * 3) + 1;
            // Comes from Dimension, which is always empty for HourMinuteItem.
            lblItem.Text = item.Dimension;
            lblItem.TextAlign = ContentAlignment.MiddleLeft;
            this.panel1.Controls.Add(lblItem);
            return stt;
        }

        /// <summary>
        /// Rewrites every item's State from its item, so it can run after any change. The type
        /// branches mirror those in CreateField, which set up the entries read here.
        /// </summary>
        protected void ShowValueInControls()
        {
            foreach (var control in this.panel1.Controls)
            {
                State stt = control as State;
                // The Tag test skips the template stateFirst and every control that is not a
                // State.
                if (stt != null && stt.Tag != null)
                {
                    BaseItem item = this.items[(int)stt.Tag];
                    if (item is TextItem)
                    {
                        stt.Items[0].Text = ((TextItem)item).Value;
                        stt.StateIndex = 0;
                    }
                    else if (item is RangeItem)
                    {
                        var rangeItem = item as RangeItem;
                        // With SupportDisable, a Value of 0 means switched off, so 0 is never
                        // shown as a number.
                        if (rangeItem.SupportDisable && rangeItem.Value == 0)
                        {
                            stt.Items[0].Text = DISABLE;
                            stt.StateIndex = 0;
                        }
                        else
                        {
                            var config = stt.Items[0];
                            // Example: Value 1234 with DecimalPlace 2 becomes 12.34 and is
                            // formatted with "F2" in the current culture; Value 5 with
                            // DecimalPlace 0 prints 5.
                            var value = rangeItem.Value / Math.Pow(10, rangeItem.DecimalPlace);
                            config.Text = value.ToString("F" + rangeItem.DecimalPlace.ToString());
                            stt.StateIndex = 0;
                        }
                    }
                    else if (item is ListItem)
                    {
                        // Value selects the option entry directly, so it must lie within the
                        // entries added for Items.
                        stt.StateIndex = ((ListItem)item).Value;
                    }
                    else if (item is HourMinuteItem)
                    {
                        var hourMinuteItem = item as HourMinuteItem;
                        if (hourMinuteItem.SupportDisable && hourMinuteItem.IsDisable)
                        {
                            stt.Items[0].Text = DISABLE;
                            stt.StateIndex = 0;
                        }
                        else
                        {
                            // D2 pads to two digits, so hour 7 and minute 5 show as 07:05.
                            stt.Items[0].Text = string.Format("{0:D2}:{1:D2}", hourMinuteItem.Hour, hourMinuteItem.Minute);
                            stt.StateIndex = 0;
                        }
                    }
                    else
                    {
                        throw new Exception("Item not support: " + item.GetType()?.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Sets StateIndex to -1 on every State in the panel, the template included.
        /// </summary>
        private void EmptyControls()
        {
            foreach (var control in this.panel1.Controls)
            {
                State stt = control as State;
                if (stt != null)
                {
                    stt.StateIndex = -1;
                }
            }
        }
        
        /// <summary>
        /// Rebuilds a list item's State after its Items list has been replaced and resets the
        /// selection to the first option; any other item type throws. Only this one State changes;
        /// other controls are not refreshed.
        /// </summary>
        public void UpdateItems(int itemIndex)
        {
            var item = this.items[itemIndex] as ListItem;
            if (item == null)
            {
                throw new Exception("Only work for ListItem");
            }

            var stt = this.dicState[itemIndex];
            item.Value = 0;
            stt.StateIndex = 0;

            stt.Items.Clear();
            for (int i = 0; i < item.Items.Count; i++)
            {
                stt.Items.Add(new StateConfig()
                {
                    BackColor = SystemColors.Info,
                    ForeColor = SystemColors.InfoText,
                    Text = item.Items[i]
                });
            }
        }

        /// <summary>
        /// Dispatches on the clicked item's type to its editor. UpdateValues and the full refresh
        /// run only when the editor returns true, so a cancelled dialog leaves everything as it
        /// was.
        /// </summary>
        private void State_Click(object sender, EventArgs e)
        {
            State stt = sender as State;
            if (stt.Tag != null)
            {
                BaseItem item = this.items[(int)stt.Tag];
                bool needUpdate = false;
                if (item is TextItem)
                {
                    needUpdate = this.UpdateFieldText(stt, item as TextItem);
                }
                else if (item is RangeItem)
                {
                    needUpdate = this.UpdateFieldRange(stt, item as RangeItem);
                }
                else if (item is ListItem)
                {
                    needUpdate = this.UpdateFieldOption(stt, item as ListItem);
                }
                else if (item is HourMinuteItem)
                {
                    needUpdate = this.UpdateFieldHourMinute(stt, item as HourMinuteItem);
                }
                else
                {
                    throw new Exception("Item not support: " + item.GetType()?.ToString());
                }

                if (needUpdate)
                {
                    this.UpdateValues(item.ItemIndex);
                    this.ShowValueInControls();
                }
            }
        }

        /// <summary>
        /// Called with the changed item's ItemIndex after the item is updated and before the
        /// controls are refreshed; it is empty here, so derived forms override it to act on the new
        /// value.
        /// </summary>
        protected virtual void UpdateValues(int itemIndex)
        {
        }

        /// <summary>
        /// Converts the scaled integer limits to decimals for the dialog and converts the result
        /// back. Example: DecimalPlace 2 gives mul 100, so Minimum 0, Maximum 5000 and Step 25
        /// become 0, 50.00 and 0.25.
        /// </summary>
        private bool UpdateFieldRange(State stt, RangeItem item)
        {
            int mul = (int)Math.Pow(10, item.DecimalPlace);

            using var rf = new RangeForm()
            {
                Text = this.Text,
                Text2 = item.FullTitle,
                DecimalPlaces = item.DecimalPlace,
                Minimum = item.Minimum / (decimal)mul,
                Maximum = item.Maximum / (decimal)mul,
                Increment = item.Step / (decimal)mul,
                Dimension = item.Dimension,
                HasDisable = item.SupportDisable
            };

            
            // The start value is parsed from the displayed text rather than read from item.Value;
            // formatting and parsing both use the current culture, so the F-formatted number
            // parses back.
            if (item.SupportDisable)
            {
                if (string.Compare(stt.Items[0].Text, DISABLE) == 0)
                {
                    rf.IsDisable = true;
                    // A disabled item shows no number, so the dialog starts at its minimum.
                    rf.Value = rf.Minimum;
                }
                else
                {
                    rf.IsDisable = false;
                    rf.Value = decimal.Parse(stt.Items[0].Text);
                }
            }
            else
            {
                rf.Value = decimal.Parse(stt.Items[0].Text);
            }

            if (rf.ShowDialog() == DialogResult.OK)
            {
                if (item.SupportDisable)
                {
                    if (rf.IsDisable)
                    {
                        item.Value = 0;
                    }
                    else
                    {
                        // The cast drops any fraction toward zero once the value is scaled back,
                        // so 12.34 becomes 1234 with mul 100.
                        item.Value = (int)(rf.Value * mul);
                    }
                }
                else
                {
                    item.Value = (int)(rf.Value * mul);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the time dialog preloaded from the item. On OK, hour and minute are always copied
        /// back, while IsDisable is copied only when the item supports disabling.
        /// </summary>
        private bool UpdateFieldHourMinute(State stt, HourMinuteItem item)
        {
            using var rf = new HourMinuteForm()
            {
                Text = this.Text,
                Text2 = item.FullTitle,
                HasDisable = item.SupportDisable,
                HourValue = item.Hour,
                MinuteValue = item.Minute,
                IsDisable = item.IsDisable
            };

            if (rf.ShowDialog() == DialogResult.OK)
            {
                if (item.SupportDisable)
                {
                    item.IsDisable = rf.IsDisable;
                }

                item.Hour = rf.HourValue;
                item.Minute = rf.MinuteValue;
                return true;
            }

            return false;
        }

        /// <summary>
        /// With one option nothing changes, but returning true still triggers UpdateValues and a
        /// refresh. With two options, a click toggles between 0 and 1 without a dialog. Otherwise,
        /// OptionForm lists the State's entry texts and preselects the current StateIndex.
        /// </summary>
        private bool UpdateFieldOption(State stt, ListItem item)
        {
            if (item.Items.Count == 1)
            {
                return true;
            }

            if (item.Items.Count == 2)
            {
                item.Value = 1 - item.Value;
                return true;
            }

            using var rf = new OptionForm()
            {
                Text = this.Text,
                Text2 = item.FullTitle,
                Dim = item.Dimension
            };

            foreach (StateConfig dc in stt.Items)
            {
                rf.Items.Add(dc.Text);
            }

            rf.SelectedIndex = stt.StateIndex;
            if (rf.ShowDialog() == DialogResult.OK)
            {
                item.Value = (ushort)rf.SelectedIndex;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The form's caption becomes the dialog caption and the item's FullTitle becomes its
        /// prompt. Normalizer runs only on non-empty text, so an empty value the dialog accepted is
        /// stored as it is.
        /// </summary>
        private bool UpdateFieldText(State stt, TextItem item)
        {
            using var rf = new TextForm()
            {
                Text = this.Text,
                Text2 = item.FullTitle,
                Pattern = item.Pattern,
                AcceptEmpty = item.AcceptEmpty,
                Value = item.Value
            };

            if (rf.ShowDialog() == DialogResult.OK)
            {
                string value = rf.Value;
                if (!string.IsNullOrEmpty(value))
                {
                    if (item.Normalizer != null)
                    {
                        value = item.Normalizer(value);
                    }
                }

                item.Value = value;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitleItemFirst = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblLine = new System.Windows.Forms.Label();
            this.lblTitleGroupFirst = new System.Windows.Forms.Label();
            this.lblDimFirst = new System.Windows.Forms.Label();
            this.lblTitleLast = new System.Windows.Forms.Label();
            this.stateFirst = new RALNORIA.UI.State();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitleItemFirst
            // 
            this.lblTitleItemFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitleItemFirst.Location = new System.Drawing.Point(145, 2);
            this.lblTitleItemFirst.Name = "lblTitleItemFirst";
            this.lblTitleItemFirst.Size = new System.Drawing.Size(125, 20);
            this.lblTitleItemFirst.TabIndex = 2;
            this.lblTitleItemFirst.Text = "Title";
            this.lblTitleItemFirst.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.lblLine);
            this.panel1.Controls.Add(this.lblTitleGroupFirst);
            this.panel1.Controls.Add(this.lblDimFirst);
            this.panel1.Controls.Add(this.lblTitleLast);
            this.panel1.Controls.Add(this.lblTitleItemFirst);
            this.panel1.Controls.Add(this.stateFirst);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(489, 228);
            this.panel1.TabIndex = 4;
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.SystemColors.ControlText;
            this.lblLine.Location = new System.Drawing.Point(9, 58);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(471, 2);
            this.lblLine.TabIndex = 7;
            this.lblLine.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTitleGroupFirst
            // 
            this.lblTitleGroupFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitleGroupFirst.Location = new System.Drawing.Point(5, 2);
            this.lblTitleGroupFirst.Name = "lblTitleGroupFirst";
            this.lblTitleGroupFirst.Size = new System.Drawing.Size(134, 20);
            this.lblTitleGroupFirst.TabIndex = 6;
            this.lblTitleGroupFirst.Text = "Title";
            this.lblTitleGroupFirst.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDimFirst
            // 
            this.lblDimFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblDimFirst.Location = new System.Drawing.Point(426, 2);
            this.lblDimFirst.Name = "lblDimFirst";
            this.lblDimFirst.Size = new System.Drawing.Size(55, 20);
            this.lblDimFirst.TabIndex = 5;
            this.lblDimFirst.Text = "DIM";
            this.lblDimFirst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTitleLast
            // 
            this.lblTitleLast.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitleLast.Location = new System.Drawing.Point(5, 24);
            this.lblTitleLast.Name = "lblTitleLast";
            this.lblTitleLast.Size = new System.Drawing.Size(265, 20);
            this.lblTitleLast.TabIndex = 4;
            this.lblTitleLast.Text = "Title";
            this.lblTitleLast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // stateFirst
            // 
            this.stateFirst.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.stateFirst.Cursor = System.Windows.Forms.Cursors.Hand;
            this.stateFirst.Location = new System.Drawing.Point(276, 2);
            this.stateFirst.Name = "stateFirst";
            this.stateFirst.Size = new System.Drawing.Size(144, 20);
            this.stateFirst.TabIndex = 3;
            // 
            // BasicForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 252);
            this.Controls.Add(this.panel1);
            this.Name = "BasicForm";
            this.Text = "BasicForm";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
