/*
 * Rebuilds the form's Telerik grid from scratch and hooks it into the host panel. Any previous
 * grid is removed and disposed, and a new one is styled and given a child template. Handlers are
 * then wired for binding, editing, cell and header formatting, and column moves, and the grid is
 * added to the panel before ConfigureGrid runs. Edited values in value columns are converted by
 * row kind and passed to GetOrCreateRecord. The change is then either queued in pendingUpdates or
 * totalled at once through RecalculateTotals. The handlers share fixedColumnCount,
 * sourceColumnIndex, headerLineCount, pendingUpdates and the saved scroll state.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;

public sealed partial class ColumnEditorForm : RadForm
{
	/// <summary>
	/// Can be called again at any time: each call replaces DataGrid with a new instance, so
	/// handlers and hosted header controls attached to the old grid leave with it.
	/// </summary>
	public void BuildGrid()
	{
		// On a first call DataGrid may be null or not yet in the panel; any exception from the
		// removal is swallowed so the rebuild continues.
		try
		{
			gridHostPanel.Controls.Remove(this.DataGrid);
		}
		catch
		{
		}
		// If DataGrid is null, the cast-and-Dispose throws and is swallowed, skipping the null
		// assignment; DataGrid is overwritten below either way.
		try
		{
			((System.ComponentModel.Component)this.DataGrid).Dispose();
			this.DataGrid = null;
		}
		catch
		{
		}
		// Runs before the new grid exists and before childTemplate is added to its master template
		// further down.
		InitializeGridTemplate();
		this.DataGrid = new RadGridView();
		this.DataGrid.BackColor = System.Drawing.Color.FromArgb(((int)(233)), ((int)(240)), ((int)(249)));
		this.DataGrid.Cursor = System.Windows.Forms.Cursors.Default;
		this.DataGrid.Dock = DockStyle.Fill;
		this.DataGrid.Font = new System.Drawing.Font(StringTable.Get(2103602644), 8.25F);
		this.DataGrid.ForeColor = System.Drawing.Color.Black;
		this.DataGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this.DataGrid.Location = new System.Drawing.Point(0, 0);
		this.DataGrid.MasterTemplate.AllowAddNewRow = false;
		this.DataGrid.MasterTemplate.AllowDragToGroup = false;
		this.DataGrid.MasterTemplate.AllowColumnReorder = true;
		this.DataGrid.AllowColumnReorder = true;
		this.DataGrid.MasterTemplate.EnableFiltering = true;
		// The child template gives rows a hierarchy level, which SetRowExpanded in the binding
		// handler relies on.
		this.DataGrid.MasterTemplate.Templates.AddRange(new Telerik.WinControls.UI.GridViewTemplate[] {
		this.childTemplate});
		this.DataGrid.Name = StringTable.Get(2103602405);
		this.DataGrid.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.DataGrid.RootElement.ForeColor = System.Drawing.Color.Black;
		this.DataGrid.ShowGroupPanel = false;
		this.DataGrid.Size = new System.Drawing.Size(643, 584);
		this.DataGrid.TabIndex = 0;
		this.DataGrid.Text = StringTable.Get(2103602420);

		this.DataGrid.Click += new System.EventHandler(HandleGridClick);
		// After each bind, the first row is expanded and its values refreshed; the Rows.Count
		// check keeps an empty result from indexing row 0.
		this.DataGrid.DataBindingComplete += (e, s) =>
		{
			if (this.DataGrid.Rows.Count > 0)
			{
				SetRowExpanded(this.DataGrid.Rows[0], true);
				// DeferRefresh suspends repainting until the using block ends, so the refresh
				// draws once.
				using (this.DataGrid.DeferRefresh())
				{
					RefreshCellValues(this.DataGrid.Rows[0]);
				}
			}

			// When the form was opened from a link, the grid jumps to TargetRowId in the
			// EntityName column once data is present.
			if (OpenedFromLink)
			{
				NavigateToRow(TargetRowId, EntityName);
			}
		};

		this.DataGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(UpdateResizeCursor);
		this.DataGrid.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.HandleCellEditing);
		// Runs after every cell edit, inside a deferred refresh so the cell writes below repaint
		// once.
		this.DataGrid.CellEndEdit += (e, s) =>
		{
			using (DataGrid.DeferRefresh())
			{
				// The scroll value is saved and restoreScroll raised so RestoreScrollPosition,
				// bound to LayoutUpdated further down, can put the view back after the grid
				// relayouts.
				restoreScroll = true;
				savedScrollValue = this.DataGrid.TableElement.VScrollBar.Value;

				this.dataStore.IsEditing = true;
				// Columns below fixedColumnCount are descriptive; only value columns are converted
				// and recorded.
				if (s.Column.Index >= fixedColumnCount)
				{
					try
					{
						DataRowView drv = s.Row.DataBoundItem as DataRowView;
						// For option-kind rows the value is read as a date: a year above 1800 is
						// stored as formatted text, anything else, such as a default date with
						// year 1, becomes DBNull.
						if (ReportBuilder.IsOptionKind(ValueConverter.ToText(drv[StringTable.Get(2103592428)])))
						{
							DateTime dt = ValueConverter.ToDateTime(s.Value);
							if (dt.Year > 1800)
							{
								s.Row.Cells[s.ColumnIndex].Value = dt.ToString(StringTable.Get(2103619600));
							}
							else
							{
								s.Row.Cells[s.ColumnIndex].Value = DBNull.Value;
							}
						}
						else if (ReportBuilder.IsSimpleType(ValueConverter.ToText(drv[StringTable.Get(2103592428)])) && ValueConverter.ToInt(dataStore.ScaleList.SelectedItem.Value) > 1 && !ValueConverter.IsEmpty(s.Value))
						{
							// The multiply is skipped when the value equals editValue.
							if (editValue == null || !editValue.Equals(s.Value))
							{
								s.Row.Cells[s.ColumnIndex].Value = ValueConverter.ToDouble(s.Value) * ValueConverter.ToInt(dataStore.ScaleList.SelectedItem.Value);
							}
						}
						// Reads the cell back after conversion, so the record receives the scaled
						// or reformatted value rather than the raw input.
						GetOrCreateRecord(ValueConverter.ToInt(drv[StringTable.Get(2103602831)]), dataStore.HierarchyTable, ValueConverter.ToText(drv[StringTable.Get(2103601203)]), ValueConverter.ToText(drv[StringTable.Get(2103601172)]), s.Column.Name, s.Row.Cells[s.ColumnIndex].Value, drv[StringTable.Get(2103637477)], drv[StringTable.Get(2103635461)]);
						// With the row locator enabled the change is only queued, keyed by row id,
						// group and column joined with a separator; otherwise totals are
						// recalculated at once.
						if (rowLocator.GetEnabled())
						{
							pendingUpdates.Add(ValueConverter.ToText(drv[StringTable.Get(2103602831)]) + StringTable.Get(2103605405) + GroupName + StringTable.Get(2103605405) + s.Column.Name, GroupName + StringTable.Get(2103701882) + s.Column.Name);
						}
						else
						{
							RecalculateTotals(ValueConverter.ToInt(drv[StringTable.Get(2103602831)]), ledgerTable, dataStore.HierarchyTable, GroupName, s.Column.Name);
						}
					}
					catch (Exception ex)
					{
						// A failure is shown to the user; the value already written to the cell
						// stays.
						Notifier.ShowError(ex);
					}
				}
			}
		};
		// Telerik reuses cell elements while scrolling, so every branch below either sets or
		// resets fill, color, font and child buttons; a value left from one cell would otherwise
		// show on another.
		this.DataGrid.CellFormatting += (e, s) =>
		{
			// Cells with no column or no DataRowView behind them keep default styling.
			if (s.Column == null)
			{
				return;
			}
			DataRowView rowView = s.Row.DataBoundItem as DataRowView;
			if (rowView == null)
			{
				return;
			}
			GridViewCellInfo currentCell = s.Row == null ? null : s.Row.Cells[s.Column.Index];

			// In this column the font follows one row flag, and the background follows three flags
			// checked in order: the first match wins, otherwise white.
			if (s.Column.Name == StringTable.Get(2103602881))
			{
				if (ValueConverter.ToBool(rowView[StringTable.Get(2103601484)]))
				{
					s.CellElement.Font = new System.Drawing.Font(this.DataGrid.Font, System.Drawing.FontStyle.Bold);
				}
				else
				{
					s.CellElement.Font = new System.Drawing.Font(this.DataGrid.Font, System.Drawing.FontStyle.Regular);
				}

				if (ValueConverter.ToInt(rowView[StringTable.Get(2103599793)]) == 1)
				{
					s.CellElement.BackColor = Color.FromArgb(242, 242, 242);
				}
				else if (ValueConverter.ToInt(rowView[StringTable.Get(2103601570)]) == 1)
				{
					s.CellElement.BackColor = Color.FromArgb(254, 236, 244);
				}
				else if (ValueConverter.ToInt(rowView[StringTable.Get(2103601484)]) == 1)
				{
					s.CellElement.BackColor = Color.LightCyan;
				}
				else
				{
					s.CellElement.BackColor = Color.White;
				}
			}

			// Value cells: read-only cells are dark gray, and filled cells take the row's flag
			// color. Empty cells are light gray unless either of two flags is 1; those fall back
			// to the theme by resetting local values.
			if (s.Column.Index >= fixedColumnCount)
			{
				if (s.Row.Cells[s.ColumnIndex].ReadOnly)
				{
					s.CellElement.DrawFill = true;
					s.CellElement.NumberOfColors = 1;
					s.CellElement.BackColor = Color.DarkGray;
				}
				else if (!ValueConverter.IsEmpty(s.Row.Cells[s.ColumnIndex].Value))
				{
					s.CellElement.DrawFill = true;
					s.CellElement.NumberOfColors = 1;
					if (ValueConverter.ToInt(rowView[StringTable.Get(2103601570)]) == 1)
					{
						s.CellElement.BackColor = Color.FromArgb(254, 236, 244);
					}
					else if (ValueConverter.ToInt(rowView[StringTable.Get(2103601484)]) == 1)
					{
						s.CellElement.BackColor = Color.LightCyan;
					}
					else
					{
						s.CellElement.BackColor = Color.White;
					}
				}
				else if (ValueConverter.ToInt(rowView[StringTable.Get(2103599793)]) != 1 && ValueConverter.ToInt(rowView[StringTable.Get(2103599746)]) != 1)
				{
					s.CellElement.DrawFill = true;
					s.CellElement.NumberOfColors = 1;
					s.CellElement.BackColor = Color.FromArgb(242, 242, 242);
				}
				else
				{
					s.CellElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
					s.CellElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
					s.CellElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
				}

				if (ValueConverter.ToBool(rowView[StringTable.Get(2103601484)]))
				{
					s.CellElement.Font = new System.Drawing.Font(this.DataGrid.Font, System.Drawing.FontStyle.Bold);
				}
				else
				{
					s.CellElement.Font = new System.Drawing.Font(this.DataGrid.Font, System.Drawing.FontStyle.Regular);
				}

				// Editable cells of flag-kind rows get one button element, created on first use
				// and reused afterwards, because formatting fires repeatedly for the same element.
				if (rowView != null && !s.Row.Cells[s.ColumnIndex].ReadOnly && ReportBuilder.IsFlagKind(ValueConverter.ToText(rowView[StringTable.Get(2103592428)])))
				{
					RadButtonElement flagButton = null;
					if (s.CellElement.Children.Count == 0)
					{
						flagButton = new RadButtonElement();
						flagButton.Text = StringTable.Get(2103605124);
						s.CellElement.Children.Add(flagButton);
						flagButton.Click += new System.EventHandler(HandleFlagButtonClick);
					}
					else
					{
						flagButton = s.CellElement.Children[0] as RadButtonElement;
					}
					// The Tag packs a prefix, row id, column name and two row fields joined by a
					// separator, which HandleFlagButtonClick reads back.
					flagButton.Tag = string.Concat(new object[]
					{
						StringTable.Get(2103622763),
						ValueConverter.ToInt(rowView[StringTable.Get(2103602831)]),
						StringTable.Get(2103606251),
						s.Column.Name,
						StringTable.Get(2103606251),
						ValueConverter.ToText(rowView[StringTable.Get(2103601203)]),
						StringTable.Get(2103606251),
						ValueConverter.ToText(rowView[StringTable.Get(2103601172)])
					});
					// Green text marks a flag cell that already holds a value.
					if (!ValueConverter.IsEmpty(s.Row.Cells[s.ColumnIndex].Value))
					{
						flagButton.ForeColor = Color.Green;
					}
					else
					{
						flagButton.ForeColor = Color.Black;
					}
					flagButton.NotifyParentOnMouseInput = true;
				}
				else if (s.CellElement.Children.Count == 1 && s.CellElement.Children[0] is RadButtonElement)
				{
					s.CellElement.Children.Clear();
				}
			}
			else
			{
				// Descriptive columns never show buttons; the loop counts down so RemoveAt does
				// not shift entries not yet checked.
				for (int child = s.CellElement.Children.Count - 1; child >= 0; child--)
				{
					if (s.CellElement.Children[child] is RadButtonElement)
					{
						s.CellElement.Children.RemoveAt(child);
					}
				}
			}

			// Both the list and the candidate are wrapped in the same separator before Contains,
			// so only whole entries match, not part of a longer entry.
			GridViewCellInfo markedCell = selectedCell;
			if (MemberText != string.Empty && s.Column.Name == EntityName && (StringTable.Get(2103603319) + MemberText.ToLower() + StringTable.Get(2103603319)).Contains(StringTable.Get(2103603319) + ValueConverter.ToText(rowView[StringTable.Get(2103601203)]).ToLower() + StringTable.Get(2103603319)) && ValueConverter.ToText(rowView[StringTable.Get(2103601172)]).ToLower() != StringTable.Get(2103621855).ToLower())
			{
				markedCell = s.Row.Cells[s.ColumnIndex];
			}
			// An EntityName holding the separator is treated as a list of column names; a listed
			// column on the row with TargetRowId becomes the marked cell.
			if (EntityName.Contains(StringTable.Get(2103603319)) && (StringTable.Get(2103603319) + EntityName.ToLower() + StringTable.Get(2103603319)).Contains(StringTable.Get(2103603319) + s.Column.Name.ToLower() + StringTable.Get(2103603319)) && ValueConverter.ToText(rowView[StringTable.Get(2103602831)]) == TargetRowId)
			{
				markedCell = s.Row.Cells[s.ColumnIndex];
			}
			// The marked cell is painted red over whatever background was set above.
			if (currentCell != null && currentCell.Equals(markedCell))
			{
				s.CellElement.BackColor = Color.Red;
			}

			// Reading ColumnIndex is probed on its own; if it throws, the highlight reset below is
			// skipped.
			bool indexUnavailable = false;
			try
			{
				int columnIndex = s.ColumnIndex;
			}
			catch
			{
				indexUnavailable = true;
			}
			if (!indexUnavailable)
			{
				// For unmarked editable cells in hot-tracked, current or selected rows, local fill
				// is cleared so the theme's selection color shows through.
				if (currentCell == null || !currentCell.Equals(markedCell))
				{
					if (s.ColumnIndex >= 0 && !s.Row.Cells[s.ColumnIndex].ReadOnly)
					{
						GridRowElement.RowVisualStates visualState = s.CellElement.RowElement.RowVisualState;
						if (visualState == GridRowElement.RowVisualStates.HotTracking || visualState == GridRowElement.RowVisualStates.Current || visualState == GridRowElement.RowVisualStates.Selected)
						{
							s.CellElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
							s.CellElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
							s.CellElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
						}
					}
				}
			}
		};
		this.DataGrid.EditorRequired += new Telerik.WinControls.UI.EditorRequiredEventHandler(HandleEditorRequired);
		this.DataGrid.RowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(FormatRowColors);
		this.DataGrid.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(HandleCellClick);
		// Builds the header controls. Children from index 2 upward are removed first, with any
		// hosted control disposed, so repeated formatting does not pile up controls.
		this.DataGrid.ViewCellFormatting += (e, s) =>
		{
			for (int more = ((Telerik.WinControls.RadElement)s.CellElement).Children.Count - 1; more >= 2; more--)
			{
				RadHostItem oldHost = ((Telerik.WinControls.RadElement)s.CellElement).Children[more] as RadHostItem;
				((Telerik.WinControls.RadElement)s.CellElement).Children.RemoveAt(more);
				if (oldHost != null && oldHost.HostedControl != null)
				{
					oldHost.HostedControl.Dispose();
				}
			}

			// This one header gets a single hosted button and nothing else.
			if (s.Column.Name.ToLower() == StringTable.Get(2103635288) && s.CellElement is GridHeaderCellElement)
			{
				RadButton button1 = new RadButton();
				button1.Text = StringTable.Get(2103701824);
				RadHostItem host1 = new RadHostItem(button1);

				((Telerik.WinControls.RadElement)host1).PositionOffset = new System.Drawing.SizeF((new System.Drawing.PointF(0f, 0f)));
				((Telerik.WinControls.RadElement)s.CellElement).Children.Add((Telerik.WinControls.RadElement)host1);

				return;
			}
			else if (s.Column.Index >= fixedColumnCount && s.CellElement is GridHeaderCellElement && ((Telerik.WinControls.RadElement)s.CellElement).Children.Count == 2)
			{
				// The header text is split on newlines into headerLineCount read-only boxes placed
				// 20 px apart from y = 28, with missing lines left blank. With 3 lines and text
				// "A\nB", boxes at 28, 48 and 68 hold "A", "B" and "".
				string mask = ValueConverter.ToText(s.CellElement.Value).TrimStart(new char[] { });

				String[] lines = mask.Split('\n');
				for (int i = 0; i < headerLineCount; i++)
				{
					RadTextBox textBox1 = new RadTextBox();
					textBox1.Width = 75;

					textBox1.Text = i < (lines.Length) ? lines[i] : string.Empty;
					textBox1.Text = textBox1.Text;
					if (textBox1.Text.StartsWith(StringTable.Get(2103703467)))
					{
						textBox1.TextBoxElement.TextBoxItem.ForeColor = Color.Green;
					}
					textBox1.TextBoxElement.TextBoxItem.ToolTipText = textBox1.Text;
					textBox1.ReadOnly = true;

					RadHostItem host1 = new RadHostItem(textBox1);

					((Telerik.WinControls.RadElement)host1).PositionOffset = new System.Drawing.SizeF((new System.Drawing.PointF(0f, ((i * 20) + 28))));
					((Telerik.WinControls.RadElement)host1).BringToFront();
					((Telerik.WinControls.RadElement)s.CellElement).Children.Add((Telerik.WinControls.RadElement)host1);
				}

				// The toggle button's text, tooltip and image all follow whether the column may be
				// resized.
				RadButton button1 = new RadButton();
				button1.Text = s.Column.AllowResize ? StringTable.Get(2103601459) : StringTable.Get(2103601467);
				button1.ButtonElement.ToolTipText = s.Column.AllowResize ? StringTable.Get(2103701931) : StringTable.Get(2103701847);
				button1.Image = s.Column.AllowResize ? iconList.Images[1] : iconList.Images[2];
				button1.TextImageRelation = TextImageRelation.ImageBeforeText;
				button1.Height = 16;
				button1.Width = 16;
				button1.Click += new EventHandler(ToggleColumnCollapse);
				button1.Tag = s.Column.Name;

				RadButton button2 = new RadButton();
				button2.Text = string.Empty;
				button2.Image = iconList.Images[0];
				button2.TextImageRelation = TextImageRelation.ImageBeforeText;
				button2.Height = 16;
				button2.Width = 16;
				// Removes the column after confirmation. The Tag holds index and name split on
				// '|', so array[1] is the column name; the sender may be a button control or a
				// button element.
				button2.Click += delegate (object sender, EventArgs args)
				{
					if (DialogResult.Yes == Notifier.Ask(StringTable.Get(2103701676)))
					{
						this.dataStore.IsEditing = true;
						string[] array = new string[0];
						if (sender is RadButton)
						{
							array = ValueConverter.ToText(((RadButton)sender).Tag).Split(new char[]
							{
								'|'
							});
						}
						else
						{
							array = ValueConverter.ToText(((RadButtonElement)sender).Tag).Split(new char[]
							{
								'|'
							});
						}

						DataTable dtCrb = dataStore.HierarchyTable;
						this.DataGrid.Columns.Remove(array[1]);
						// Hierarchy rows for this column, group and note are marked with 1 in one
						// field, and their queued updates, keyed in the same pattern as in
						// CellEndEdit, are dropped.
						DataRow[] array2 = dtCrb.Select(string.Concat(new string[]
						{
							StringTable.Get(2103701755),
							SqlEscaper.Escape(array[1]),
							StringTable.Get(2103664245),
							SqlEscaper.Escape(GroupName),
							StringTable.Get(2103601155),
							SqlEscaper.Escape(ItemNote),
							StringTable.Get(2103618459)
						}));
						for (int i = 0; i < array2.Length; i++)
						{
							if (pendingUpdates.ContainsKey(ValueConverter.ToText(array2[i][StringTable.Get(2103608585)]) + StringTable.Get(2103605405) + GroupName + StringTable.Get(2103605405) + array[1]))
							{
								pendingUpdates.Remove(ValueConverter.ToText(array2[i][StringTable.Get(2103608585)]) + StringTable.Get(2103605405) + GroupName + StringTable.Get(2103605405) + array[1]);
							}
							array2[i][StringTable.Get(2103637797)] = 1;
						}

						DataRow dataRow = rowLocator.FindFirstRow(dataStore.HierarchyTable, string.Concat(new string[]
						{
							StringTable.Get(2103599624),
							SqlEscaper.Escape(ItemName),
							StringTable.Get(2103664245),
							SqlEscaper.Escape(GroupName),
							StringTable.Get(2103702737),
							SqlEscaper.Escape(ItemNote),
							StringTable.Get(2103703337)
						}));
						// When no hierarchy row exists for ItemName, GroupName and ItemNote, one
						// is created with a new GUID id and the default owner.
						if (dataRow == null)
						{
							dataRow = this.dataStore.HierarchyTable.NewRow();
							this.dataStore.HierarchyTable.Rows.Add(dataRow);
							dataRow[StringTable.Get(2103703302)] = Guid.NewGuid().ToString();
							dataRow[StringTable.Get(2103601203)] = ItemName;
							dataRow[StringTable.Get(2103637148)] = 1;
							dataRow[StringTable.Get(2103637185)] = ItemNote;
							dataRow[StringTable.Get(2103703318)] = this.dataStore.DefaultOwner;
							dataRow[StringTable.Get(2103593302)] = GroupName;
						}

						string expandedCols = String.Empty;
						// Runs after the column is removed, so the stored list holds only the
						// remaining value columns; Trim then strips '|' characters from both ends.
						for (int i = fixedColumnCount; i < DataGrid.ColumnCount; i++)
						{
							expandedCols = expandedCols + this.DataGrid.Columns[i].Name + StringTable.Get(2103606251);
						}

						dataRow[StringTable.Get(2103601313)] = expandedCols.Trim(new char[] { '|' });
						SaveColumnLayout();
					}
				};
				// Each toolbar button's Tag carries the column index and name for its click
				// handler to parse.
				button2.Tag = (s.ColumnIndex) + StringTable.Get(2103606251) + s.Column.Name;
				button2.ButtonElement.ToolTipText = StringTable.Get(2103701950);
				button2.Left = 16;

				RadButton button3 = new RadButton();
				button3.Text = string.Empty;
				button3.Image = iconList.Images[3];
				button3.TextImageRelation = TextImageRelation.ImageBeforeText;
				button3.Height = 16;
				button3.Width = 16;
				button3.Click += new EventHandler(ApplyHeaderSelections);
				button3.Tag = (s.ColumnIndex) + StringTable.Get(2103606251) + s.Column.Name;
				button3.ButtonElement.ToolTipText = StringTable.Get(2103701906);
				button3.Left = 32;

				RadButton button4 = new RadButton();
				button4.Text = string.Empty;
				button4.Image = iconList.Images[7];
				button4.TextImageRelation = TextImageRelation.ImageBeforeText;
				button4.Height = 16;
				button4.Width = 16;
				button4.Click += new EventHandler(AddColumnChoice);
				button4.Tag = (s.ColumnIndex) + StringTable.Get(2103606251) + s.Column.HeaderText + StringTable.Get(2103606251) + s.Column.Name;
				button4.ButtonElement.ToolTipText = StringTable.Get(2103701993);
				button4.Left = 48;

				RadButton button5 = new RadButton();
				button5.Text = string.Empty;
				button5.Image = iconList.Images[4];
				button5.TextImageRelation = TextImageRelation.ImageBeforeText;
				button5.Height = 16;
				button5.Width = 16;
				button5.Click += new EventHandler(SetSourceColumn);
				button5.Tag = (s.ColumnIndex) + StringTable.Get(2103606251) + s.Column.Name;
				button5.ButtonElement.ToolTipText = StringTable.Get(2103701965);
				button5.Left = 64;
				// On the current source column, the source button changes image, Tag and tooltip.
				if (s.ColumnIndex == sourceColumnIndex)
				{
					button5.Image = iconList.Images[6];
					button5.Tag = StringTable.Get(2103701554);
					button5.ButtonElement.ToolTipText = StringTable.Get(2103701505);
				}

				RadButton button6 = new RadButton();
				button6.Text = string.Empty;
				button6.Image = iconList.Images[5];
				button6.TextImageRelation = TextImageRelation.ImageBeforeText;
				button6.Height = 16;
				button6.Width = 16;
				button6.Click += new EventHandler(ShowValuePanel);
				button6.Tag = (s.ColumnIndex) + StringTable.Get(2103606251) + s.Column.Name;
				button6.ButtonElement.ToolTipText = StringTable.Get(2103701527);
				button6.Left = 64;

				button6.Visible = false;

				// The value button sits at the same Left as the source button, so once a source
				// column is set, other value columns show the value button in its place.
				if (sourceColumnIndex >= fixedColumnCount && s.ColumnIndex != sourceColumnIndex)
				{
					button6.Visible = true;
					button5.Visible = false;
				}

				// A read-only-looking text box acts as the toolbar strip; its fill turns
				// green-yellow on the source column.
				RadTextBox radTbColButtons = new RadTextBox();

				((Telerik.WinControls.RadElement)radTbColButtons.TextBoxElement).Children[2].Visibility = ElementVisibility.Collapsed;

				radTbColButtons.Height = 20;
				radTbColButtons.Width = 60;

				radTbColButtons.BackColor = Color.Transparent;
				radTbColButtons.Font = new System.Drawing.Font(radTbColButtons.Font.FontFamily, 5.0F, System.Drawing.FontStyle.Regular);

				if (s.ColumnIndex == sourceColumnIndex)
				{
					radTbColButtons.TextBoxElement.Fill.BackColor = (Color.GreenYellow);
				}
				else
				{
					radTbColButtons.TextBoxElement.Fill.BackColor = (Color.FromArgb(226, 234, 252));
				}

				radTbColButtons.Controls.Clear();

				radTbColButtons.Controls.Add(button2);
				radTbColButtons.Controls.Add(button1);
				radTbColButtons.Controls.Add(button3);
				radTbColButtons.Controls.Add(button4);
				radTbColButtons.Controls.Add(button5);
				radTbColButtons.Controls.Add(button6);
				Label label1 = new Label();
				label1.BackColor = Color.Transparent;
				// The label shows the 1-based position among value columns and is right-aligned.
				// With fixedColumnCount 3 and index 5 it reads "3", and with width 100 it sits at
				// Left 100 − 15 = 85.
				label1.Text = (s.ColumnIndex - fixedColumnCount + 1).ToString();
				label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
				label1.Left = s.Column.Width - (((label1.Text.Length) * 10) + 5);
				label1.Top = 0;
				label1.Font = new System.Drawing.Font(label1.Font.Name, 10F, System.Drawing.FontStyle.Bold);
				radTbColButtons.Controls.Add(label1);

				RadHostItem host2 = new RadHostItem(radTbColButtons);

				((Telerik.WinControls.RadElement)host2).PositionOffset = new System.Drawing.SizeF((new System.Drawing.PointF(0f, 12f)));

				((Telerik.WinControls.RadElement)s.CellElement).Children.Add((Telerik.WinControls.RadElement)host2);

				// Mouse moves over the toolbar buttons are forwarded to UpdateResizeCursor, the
				// same handler the grid uses.
				button3.MouseMove -= new MouseEventHandler(UpdateResizeCursor);
				button2.MouseMove -= new MouseEventHandler(UpdateResizeCursor);
				button1.MouseMove -= new MouseEventHandler(UpdateResizeCursor);

				button3.MouseMove += new MouseEventHandler(UpdateResizeCursor);
				button2.MouseMove += new MouseEventHandler(UpdateResizeCursor);
				button1.MouseMove += new MouseEventHandler(UpdateResizeCursor);
				button5.MouseMove += new MouseEventHandler(UpdateResizeCursor);
				button6.MouseMove += new MouseEventHandler(UpdateResizeCursor);
				button4.MouseMove += new MouseEventHandler(UpdateResizeCursor);
			}
		};
		this.DataGrid.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(OnContextMenuOpening);
		this.DataGrid.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(ShowCellToolTip);
		this.DataGrid.TableElement.LayoutUpdated += new System.EventHandler(RestoreScrollPosition);

		// Moves from or into the first fixedColumnCount positions are cancelled, which keeps the
		// index >= fixedColumnCount tests throughout this method valid.
		this.DataGrid.Columns.CollectionChanging += (e, s) =>
		{
			if (s.Action == Telerik.WinControls.Data.NotifyCollectionChangedAction.Move)
			{
				if ((s.OldStartingIndex < this.fixedColumnCount) || (s.NewStartingIndex < this.fixedColumnCount))
				{
					s.Cancel = true;
				}
			}
		};

		this.DataGrid.Columns.CollectionChanged += HandleCollectionChanged;
		gridHostPanel.Controls.Add(this.DataGrid);
		// Child index 0 makes the Fill-docked grid dock last, so it takes the space left by the
		// panel's other docked controls.
		gridHostPanel.Controls.SetChildIndex(this.DataGrid, 0);

		ConfigureGrid();
		this.DataGrid.EnableFastScrolling = true;
		// The header height fits headerLineCount boxes of 20 px plus 30: 3 lines give 90, enough
		// for the last box at 68.
		this.DataGrid.GridElement.TableHeaderHeight = headerLineCount * 20 + 30;
	}
}
