/*
 * Draws the data object of a grid row as a free-form block of cells, both on screen through GDI+
 * Graphics and into a DevExpress print document through BrickGraphics. A derived renderer builds a
 * Painter for each row through CreatePainter. The Painter groups Cells by row index, and each Cell
 * measures its text to get its bounds. A row's height is the height of its tallest cell. Print
 * handles a print-row event: it asks for a painter sized to the page width, emits bricks, moves
 * e.Y down by the printed height, and then prints the rows of the first matching detail view
 * through a child renderer. Setting GridView attaches the renderer once, subscribes events and
 * configures the view, and Dispose detaches it and disposes the children.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraPrinting;
using Reports.Helper;

namespace Reports.Components
{
	/// <summary>
	/// Derived types supply CreatePainter and may override the virtual hooks for configuration,
	/// events and per-row preparation.
	/// </summary>
	public abstract class CellRenderer : IDisposable
	{
		/// <summary>		
		/// Дополнительные данные для формирования отчетов
		/// </summary>
		public List<DataRowDataKeeper> DataKeeper;
		/// <summary>
		/// Name of the single column that ConfigureGridView adds to the view.
		/// </summary>
		public static readonly string ColumnName = "#CellRenderer.Column";
		/// <summary>
		/// A parent renderer's Print passes this to GetRelationIndex to find this renderer's detail
		/// view. It defaults to empty.
		/// </summary>
		public string RelationName { get; set; } = string.Empty;
		/// <summary>
		/// Print tries these in list order for master rows, and DoDispose disposes them together
		/// with this renderer.
		/// </summary>
		public List<CellRenderer> ChildRenderers = new List<CellRenderer>();
		
		/// <summary>
		/// Получение объекта базового класса
		/// </summary>
		protected CellRenderer() { }
		/// <summary>
		/// Print calls this with the row object, the usable page width and the brick graphics. A
		/// null result skips the row: nothing is printed and e.Y is not advanced.
		/// </summary>
		protected abstract Painter CreatePainter(object rowData, float? availableWidth = null, BrickGraphics brickGraphics = null);

		/// <summary>
		/// Immutable pairing of a child renderer with the relation name under which its detail view
		/// is looked up.
		/// </summary>
		protected sealed class ChildInfo
		{
			public string RelationName { get; }

			public CellRenderer Renderer { get; }

			/// <summary>
			/// Создание объекта для ChildInfo
			/// </summary>
			public ChildInfo(CellRenderer renderer, string relationName)
			{
				RelationName = relationName;
				Renderer = renderer;
			}
		}

		/// <summary>
		/// Styling for one cell. MeasureText enforces MinHeight as a floor, and CalculateBounds
		/// adds Padding to both the top and the bottom of a cell that has text.
		/// </summary>
		public sealed class CellAppearance
		{
			public bool AutoSize = true;
			public Color Background = Color.Transparent;
			public Color Border = Color.LightGray;
			public bool CollapseWhenEmpty = true;
			public Font Font = AppearanceObject.DefaultFont;
			public Color Foreground = Color.Black;
			public int MinHeight = 15;
			public int Padding = 4;
			public bool WordWrap { get; set; } = true;

			/// <summary>
			/// Выполняет приведение к типу объекта
			/// </summary>
			public static CellAppearance From(CellAppearance source)
			{
				// Builds a new instance from every field, so later changes to one object's fields
				// do not affect the other. The Font reference itself is shared.
				return new CellAppearance
				{
					AutoSize = source.AutoSize,
					Background = source.Background,
					Border = source.Border,
					CollapseWhenEmpty = source.CollapseWhenEmpty,
					Font = source.Font,
					Foreground = source.Foreground,
					MinHeight = source.MinHeight,
					Padding = source.Padding,
					WordWrap = source.WordWrap,
				};
			}
		}

		/// <summary>
		/// Holds the cells of one rendered block keyed by row index, and measures them with the
		/// Graphics and default appearance given at construction.
		/// </summary>
		protected sealed class Painter
		{
			/// <summary>
			/// Each key is a row index, and each list keeps its cells in the order they were added.
			/// </summary>
			private readonly Dictionary<int, List<Cell>> rows = new Dictionary<int, List<Cell>>();
			/// <summary>
			/// CalculateBounds scales every cell's template X and, for AutoSize cells, the width.
			/// With ratio 0.5, a template at X 200 with width 100 becomes X 100 with width 50.
			/// </summary>
			public double WidthRatio { get; set; } = 1d;
			private readonly Graphics graphics;
			private readonly CellAppearance appearance;
			/// <summary>
			/// Line width used for every border line this class draws.
			/// </summary>
			public const float BorderWidth = 0.225f;

			/// <summary>
			/// Создание объекта для Painter
			/// </summary>
			public Painter(Graphics graphics, CellAppearance appearance)
			{
				this.graphics = graphics;
				this.appearance = appearance;
			}

			/// <summary>
			/// Добавление ячейки в строку
			/// </summary>
			public Cell AddCell(string name, int rowIndex)
			{
				// Duplicate names are accepted. The row list is created the first time its index
				// is used.
				var cell = new Cell(name, this, rowIndex);
				if (!rows.ContainsKey(cell.RowIndex))
				{
					rows[cell.RowIndex] = new List<Cell>();
				}
				rows[cell.RowIndex].Add(cell);
				return cell;
			}

			public Cell ChangeCellValue(string name, string newText)
			{
				// Only the first cell with a matching name in enumeration order is changed, and
				// null is returned if none matches. Bounds are not recalculated, so
				// CalculateBounds must run again for the new text to change the cell's size.
				var cell = GetCells().FirstOrDefault(x => x.Name.Equals(name));
				if (cell == null)
					return null;

				cell.Text = newText;

				return cell;
			}

			/// <summary>
			/// Yields cells lazily, row by row, in dictionary enumeration order.
			/// </summary>
			public IEnumerable<Cell> GetCells()
			{
				foreach (var row in rows)
				{
					foreach (var cell in row.Value)
					{
						yield return cell;
					}
				}
			}

			/// <summary>
			/// Формирует отчет по части "отправка на печать" с учетом добавленной строки
			/// </summary>
			public void Paint(RectangleF paintBounds, Graphics paintGraphics, Type rendererType,
				CellAppearance preferredAppearance = null)
			{
				// Задаем указанный аппаренс
				paintGraphics = paintGraphics ?? graphics;
				// Задаем признак отображения серой линии который не отображается
				var borderFlag = false;
				
				// Работа от начала и до конца строки по ключу rows
				foreach (var row in rows)
				{
					// Задаем начало строки
					var rowIndex = row.Key;
					// Условия: строка должна быть больше 0 d и признак отображения линии
					var needBorder = rowIndex > 0 && borderFlag;
					// Задаем признак отображения серой линии который не отображается
					borderFlag = false;
					// Высота строки
					var rowHeight = GetRowHeight(rowIndex);
					
					// Работа над ячейкой строки
					foreach (var cell in row.Value)
					{
						// Empty cells that collapse are skipped entirely, so they draw nothing and
						// do not set borderFlag. A row made only of such cells therefore gets no
						// separator above the row after it.
						if (string.IsNullOrEmpty(cell.Text) && cell.Appearance.CollapseWhenEmpty)
							continue;
						
						// The horizontal separator is drawn at most once per row, at the first
						// visible cell. It appears only when the row index is above 0 and the
						// previous row drew something. It spans from paintBounds.X - 1 to
						// paintBounds.Width at the cell's top.
						if (needBorder)
						{
							// Получить цвет бордюра
							var borderColor = cell.Appearance?.Border ?? Color.Transparent;
							// Работа над ячейкой
							var cellBounds = cell.Bounds;
							// Смещение
							cellBounds.Offset(0, paintBounds.Y);
							// Рисуем линии
							paintGraphics.DrawLine(new Pen(borderColor, BorderWidth), paintBounds.X - 1, cellBounds.Y,
								paintBounds.Width, cellBounds.Y);
						}
						// Clearing needBorder stops further separators in this row. Setting
						// borderFlag tells the next row that this row drew content.
						needBorder = false;
						// Задаем признак отображения серой линии который не отображается
						borderFlag = true;

						// Получаем обновленные границы из ячейки
						var cellPaintBounds = cell.Bounds;
						// Смещаем координаты
						cellPaintBounds.Offset(paintBounds.X, paintBounds.Y);

						// Получаем отступ ячейки
						var padding = Convert.ToSingle(cell.Padding);
						// Формируем координаты X и Y
						var textPaintLocation = new PointF(cellPaintBounds.X + padding + 0, cellPaintBounds.Y + padding + -1);
						// Формируем размер для ячейки с учетом отступа для X и Y
						var textPaintBounds = new RectangleF(textPaintLocation,
							new SizeF(cellPaintBounds.Width - padding, cellPaintBounds.Height - padding));

						// Получить текущий аппаренс
						var appearance = preferredAppearance ?? cell.Appearance;
						// Falls back to default styling when there is no preferred appearance and
						// the cell has none.
						if (appearance == null)
						{
							appearance = new CellAppearance();
						}
						
						// Проверяем параметры для отображения HTML или обычного текста
						rendererType.ToString();
						// Cells are drawn as HTML only when the renderer type's name equals this
						// nested type name. Every other renderer goes through PaintText.
						if (rendererType.ToString() == "Reports.PAT.EquipmentReport_2+MasterCellRenderer")
						{
							// Рисуем в HTML
							HtmlRenderer.Render(paintGraphics, cell.Text, textPaintBounds, appearance.Font,
								new SolidBrush(appearance.Foreground));
						}
						else
						{
							// Переносим на печать
							PaintText(paintGraphics, cell, textPaintLocation, textPaintBounds, appearance);
						}
						// Формирование грани таблицы
						if (Convert.ToInt32(cell.Bounds.X) != 0)
						{
							// A vertical divider is drawn on the left edge of each cell whose
							// rounded X is not 0. It runs from one pixel above the cell top down
							// to the row height.
							float x = cellPaintBounds.X + 0f;
							paintGraphics.DrawLine(new Pen(appearance.Border, BorderWidth), x, cellPaintBounds.Y - 1,
								x, cellPaintBounds.Y + Convert.ToSingle(rowHeight));
						}
					}
				}
			}
			
			/// <summary>
			/// Создание рисунка 
			/// </summary>
			private void PaintText(Graphics paintGraphics, Cell cell, PointF location, RectangleF clipbounds,
				CellAppearance cellAppearance)
			{
				// When wrapping, DrawString lays out and wraps the text inside the rectangle.
				// Without wrapping, the text is drawn on a single line from the point, clipped by
				// a temporary region.
				if (cellAppearance.WordWrap)
				{
					paintGraphics.DrawString(cell.Text, cellAppearance.Font,
						new SolidBrush(cellAppearance.Foreground), clipbounds);
					return;
				}
				// The current clip is saved so it can be restored after the single-line draw.
				var graphicsClip = paintGraphics.Clip;
				paintGraphics.Clip = new Region(clipbounds);
				paintGraphics.DrawString(cell.Text, cellAppearance.Font,
					new SolidBrush(cellAppearance.Foreground), location);
				paintGraphics.Clip = graphicsClip;
			}

			/// <summary>
			/// Вывод отчета в предварительном просмотре и на печать
			/// </summary>
			public void Print(Rectangle printBounds, DevExpress.XtraPrinting.BrickGraphics brickGraphics, IPrintingSystem printingSystem, Type rendererType)
			{
				// Nothing is emitted unless both the brick graphics and the printing system are
				// present.
				if (brickGraphics == null || printingSystem == null)
				{
					return;
				}

				// Добавление границ и заливки
				brickGraphics.DrawRect(new RectangleF(
					printBounds.X, 
					printBounds.Y,
					printBounds.Width,
					printBounds.Height), 
					BorderSide.Top | BorderSide.Bottom 
					| BorderSide.Left | BorderSide.Right, appearance.Background, appearance.Border);

				// Unlike Paint, a top line is drawn for every row, including row 0 and rows whose
				// cells all collapse.
				foreach (var row in rows)
				{
					var rowIndex = row.Key;
					// The first cell of the row supplies the Y position of the line across the row
					// top.
					var cell = row.Value.FirstOrDefault();
					if (cell != null)
					{
						var paintBounds = cell.Bounds;
						paintBounds.Offset(printBounds.X, printBounds.Y);

						var topBorderLine = brickGraphics.DrawLine(new PointF(printBounds.X, paintBounds.Y),
							new PointF(printBounds.Width - 1, paintBounds.Y), appearance.Border, BorderWidth);

						// The border width and colour are set on the returned brick as well as
						// being passed to DrawLine.
						topBorderLine.BorderWidth = BorderWidth;
						topBorderLine.BorderColor = appearance.Border;
					}
					var rowHeight = GetRowHeight(rowIndex);
					foreach (var cell2 in row.Value)
					{
						// Same collapse rule as Paint, so collapsed empty cells produce no brick.
						if (string.IsNullOrEmpty(cell2.Text) && cell2.Appearance.CollapseWhenEmpty)
						{
							continue;
						}
						var cellBounds = cell2.Bounds;
						cellBounds.Offset(printBounds.X, printBounds.Y);

						var padding = Convert.ToSingle(cell2.Padding);

						// Uses the same HTML selection as Paint.
						if (rendererType.ToString() == "Reports.PAT.EquipmentReport_2+MasterCellRenderer")
						{
							// Печать в HTML
							HtmlRenderer.Print(brickGraphics, printingSystem, cell2.Text, 0, 0, cellBounds, padding, cell2.Appearance);
						}
						else
						{
							// Печать в обычный текст
							PrintText(brickGraphics, printingSystem, cell2,0, 0, cellBounds, padding);

						}

						// Draws the left divider for cells not at X 0, from the cell top down to
						// the row height.
						if (Convert.ToInt32(cell2.Bounds.X) != 0)
						{
							var x = cellBounds.X + 0f;
							var leftBorderLine = brickGraphics.DrawLine(new PointF(x, cellBounds.Y + 0f),
								new PointF(x, cellBounds.Y + Convert.ToSingle(rowHeight)), cell2.Appearance.Border, BorderWidth);
							leftBorderLine.BorderColor = cell2.Appearance.Border;
							leftBorderLine.BorderWidth = BorderWidth;
						}
					}
				}
			}
			
			/// <summary>
			/// Печать текста отчета
			/// </summary>
			private static void PrintText(BrickGraphics brickGraphics, IPrintingSystem printingSystem, Cell cell,
				int borderOffsetX, int borderOffsetY, RectangleF bounds, float padding)
			{
				// Padding is rounded to whole units on all sides, and the brick's Dpi is kept. For
				// example, padding 4.4 becomes 4. The brick has no border and a transparent
				// background, aligns text top-left, and wraps according to WordWrap.
				var textBrick = (TextBrick)printingSystem.CreateTextBrick();
				textBrick.Text = cell.Text;
				textBrick.Padding = new PaddingInfo(Convert.ToInt32(Math.Round(padding)),
					textBrick.Padding.Dpi);
				textBrick.Font = cell.Appearance.Font;
				textBrick.ForeColor = cell.Appearance.Foreground;
				textBrick.BorderWidth = 0;
				textBrick.BackColor = Color.Transparent;
				textBrick.Size = new SizeF(bounds.Width, bounds.Height);
				textBrick.StringFormat = BrickStringFormat.Create(TextAlignment.TopLeft, cell.Appearance.WordWrap);
				brickGraphics.DrawBrick(textBrick,
					new RectangleF(bounds.X + borderOffsetX, bounds.Y + borderOffsetY, bounds.Width, bounds.Height));
			}

			/// <summary>
			/// Отрисовка строк отчета
			/// </summary>
			public float GetRowHeight(int rowIndex)
			{
				// Returns the tallest cell height in the row, or 0 for an unknown index. For cells
				// of height 15, 31 and 0, the result is 31.
				var result = 0f;
				if (!rows.ContainsKey(rowIndex))
				{
					return result;
				}

				foreach (var cell in rows[rowIndex])
				{
					var bounds = cell.Bounds;
					result = Math.Max(result, bounds.Height);
				}

				return result;
			}

			/// <summary>
			/// Отрисовка данных
			/// </summary>
			public float GetAllRowsHeight()
			{
				// Sums the height of every row. Rows whose cells all collapsed add 0.
				var result = 0f;
				foreach (var rowIndex in rows.Keys)
				{
					result += GetRowHeight(rowIndex);
				}

				return result;
			}
			
			public sealed class Cell
			{
				private readonly Painter painter;
				/// <summary>
				/// Fixed at creation, and it decides which row list in the painter holds this cell.
				/// </summary>
				public readonly int RowIndex;
				public readonly string Name;
				/// <summary>
				/// Set by CalculateBounds, with X relative to the block and Y 0. Paint and Print
				/// offset it to their target area.
				/// </summary>
				public RectangleF Bounds;
				public SizeF TextSize;

				public int Padding
				{
					// Returns 0 when Appearance is null.
					get { return Appearance?.Padding ?? 0; }
				}

				public CellAppearance Appearance = new CellAppearance();
				public string Text = string.Empty;

				public Cell(string name, Painter painter, int rowIndex)
				{
					if (painter == null)
						throw new ArgumentNullException("painter");

					Name = name;
					this.painter = painter;
					RowIndex = rowIndex;
				}

				/// <summary>
				/// Shows the text, or the type name when the text is empty.
				/// </summary>
				public override string ToString() => string.IsNullOrEmpty(Text) ? base.ToString() : Text;

				/// <summary>
				/// Вычисляет границы ячеек
				/// </summary>
				/// <param name="template"></param>
				public void CalculateBounds(Rectangle template)
				{
					// Text is measured in the cell width minus the padding on both sides, and
					// twice the padding is added only to a positive height. Example: width 200,
					// ratio 1, padding 4, and a single line measured at 13 is raised to the
					// MinHeight of 15, giving a height of 23. Empty collapsing text gives height
					// 0.
					var graphics = painter.graphics;
					var cellWidth = CalculateCellWidth(template.Width, painter.WidthRatio);
					var padding = !string.IsNullOrEmpty(Text) ? Padding : 0;
					TextSize = MeasureText(Text, graphics, Appearance.Font, cellWidth - (padding * 2));
					if (TextSize.Height > 0)
					{
						TextSize.Height += padding * 2;
					}
					Bounds = new RectangleF(Convert.ToSingle(template.X * painter.WidthRatio), 0, cellWidth, TextSize.Height);
				}
				
				/// <summary>
				/// Вычисляет границы ячеек
				/// </summary>
				public void CalculateBounds(Rectangle template, BrickGraphics brickGraphics)
				{
					// Same calculation as the Graphics overload, but measured through the print
					// BrickGraphics.
					var cellWidth = CalculateCellWidth(template.Width, painter.WidthRatio);
					var padding = !string.IsNullOrEmpty(Text) ? Padding : 0;
					TextSize = MeasureText(Text, brickGraphics, Appearance.Font, cellWidth - padding * 2);
					if (TextSize.Height > 0)
					{
						TextSize.Height += padding * 2;
					}

					Bounds = new RectangleF(Convert.ToSingle(template.X * painter.WidthRatio), 0, cellWidth, TextSize.Height);
				}

				/// <summary>
				/// Вычисляет длину ячейки
				/// </summary>
				private int CalculateCellWidth(int templateCellWidth, double ratio)
				{
					// Returns 1 with no appearance. A non-AutoSize cell keeps the template width
					// unscaled. Otherwise the width is scaled and rounded, so 150 with ratio 0.8
					// gives 120.
					if (Appearance == null)
						return 1;
					if (!Appearance.AutoSize)
						return templateCellWidth;

					return Convert.ToInt32(Math.Round(templateCellWidth * ratio));
				}

				/// <summary>
				/// Вычисляет размер текста, котороый вмешается в указанную ячейку
				/// </summary>
				private SizeF MeasureText(string text, Graphics graphics, Font font, int cellWidth)
				{
					// Uses the painter's default appearance when the cell has none.
					var cellAppearance = Appearance ?? painter.appearance;
					if (string.IsNullOrEmpty(text) && cellAppearance.CollapseWhenEmpty)
					{
						// Collapsed empty text keeps the full width but has zero height, so it
						// adds nothing to the row height.
						return new SizeF(cellWidth, 0);
					}
					// Wrapping text is measured within the cell width. Non-wrapping text is
					// measured with no width limit.
					var textSize = Appearance == null || Appearance.WordWrap
						? graphics.MeasureString(text, font, cellWidth)
						: graphics.MeasureString(text, font);
					// MinHeight is a floor for any measured text, including empty text that does
					// not collapse.
					if (textSize.Height < cellAppearance.MinHeight)
						textSize.Height = cellAppearance.MinHeight;
					return textSize;
				}

				/// <summary>
				/// Print-side twin of the Graphics overload, using StringFormat.GenericDefault when
				/// wrapping.
				/// </summary>
				private SizeF MeasureText(string text, BrickGraphics brickGraphics, Font font, int cellWidth)
				{
					var cellAppearance = Appearance ?? painter.appearance;
					if (string.IsNullOrEmpty(text) && cellAppearance.CollapseWhenEmpty)
					{
						return new SizeF(cellWidth, 0);
					}

					var textSize = Appearance == null || Appearance.WordWrap
						? brickGraphics.MeasureString(text, font, cellWidth, StringFormat.GenericDefault)
						: brickGraphics.MeasureString(text, font);
					if (textSize.Height < cellAppearance.MinHeight)
						textSize.Height = cellAppearance.MinHeight;
					return textSize;
				}
			}
			/// <summary>
			/// Painters keyed by row handle. Set ignores null and replaces any existing entry, and
			/// Get returns null for an unknown handle.
			/// </summary>
			public sealed class Cache
			{
				private readonly Dictionary<int, Painter> cachedPainters = new Dictionary<int, Painter>();

				/// <summary>
				/// Получение объекта базового класса
				/// </summary>
				public Cache()
				{
				}

				public void Set(int rowHandle, Painter painter)
				{
					if (painter == null)
						return;
					cachedPainters[rowHandle] = painter;
				}

				public Painter Get(int rowHandle)
				{
					if (cachedPainters.ContainsKey(rowHandle))
						return cachedPainters[rowHandle];
					return null;
				}
			}
		}
		
		
		/// <summary>
		/// Snapshot of one template control's name and bounds.
		/// </summary>
		protected sealed class LayoutItem
		{
			public readonly string Name;
			public readonly Rectangle Bounds;

			public override string ToString() => Name ?? base.ToString();

			/// <summary>
			/// Получение объекта базового класса
			/// </summary>
			public LayoutItem(string name, Rectangle bounds)
			{
				Name = name;
				Bounds = bounds;
			}
		}

		/// <summary>
		/// Template layout taken from a container's direct child controls, with a lookup by name.
		/// </summary>
		protected sealed class LayoutInfo
		{
			private readonly List<LayoutItem> items = new List<LayoutItem>();
			private readonly Dictionary<string, LayoutItem> itemsByName = new Dictionary<string, LayoutItem>();

			/// <summary>
			/// Получение объекта базового класса
			/// </summary>
			public LayoutInfo()
			{
			}

			public int Width { get; private set; }

			public IEnumerable<LayoutItem> Items => items.AsEnumerable();

			/// <summary>
			/// Выполняет поиск по ключу
			/// </summary>
			public bool ContainsKey(string name)
			{
				return itemsByName.ContainsKey(name);
			}

			/// <summary>
			/// Возвращает элемент по имени
			/// </summary>
			public LayoutItem GetItem(string name)
			{
				// Throws when the name is absent, so check ContainsKey first.
				return itemsByName[name];
			}

			/// <summary>
			/// Создание объекта для LayoutInfo
			/// </summary>
			public static LayoutInfo Create(Control container)
			{
				// Only direct children are read. Adding to the dictionary throws if two children
				// share a name.
				var result = new LayoutInfo { Width = container.Width };
				foreach (Control control in container.Controls)
				{
					var item = new LayoutItem(control.Name, control.Bounds);
					result.items.Add(item);
					result.itemsByName.Add(item.Name, item);
				}

				return result;
			}
		}
		
		private DevExpress.XtraGrid.Views.Grid.GridView gridView;

		/// <summary>
		/// Can be assigned only once. A second assignment throws, even with the same view, and so
		/// does null. On success the view is attached and then configured.
		/// </summary>
		public DevExpress.XtraGrid.Views.Grid.GridView GridView
		{
			get { return gridView; }
			set
			{
				if (gridView != null)
				{
					throw new InvalidOperationException("Renderer already attached to another GridView.");
				}

				if (value == null)
				{
					throw new ArgumentNullException("GridView");
				}
				Attach(value);
				ConfigureGridView(value);
			}
		}
		
		public interface ICellDataProvider
		{
			string GetText(object rowData, Control cellTemplate);
			void SetText(object rowData, Control cellTemplate);
		}

		/// <summary>
		/// Print calls this hook after reading the page size and before requesting the painter.
		/// </summary>
		protected virtual void BeforePrintRow(GridView view, CancelPrintRowEventArgs e)
		{
		}

		/// <summary>
		/// Настройки отображения таблицы
		/// </summary>
		protected virtual void ConfigureGridView(GridView view)
		{
			// Задаем границы
			view.BorderStyle = BorderStyles.NoBorder;
			// Задаем отображение данных
			view.OptionsBehavior.Editable = false;
			// Все данные отображаются из координат внутри отображаюемой области
			view.OptionsBehavior.AutoPopulateColumns = false;
			// Убираем управление возможности группировки
			view.OptionsCustomization.AllowGroup = false;
			// Контроль ширины столбцов по их содержимому
			view.OptionsView.ColumnAutoWidth = true;
			// Показать/скрыть строку заголовка
			view.OptionsView.ShowColumnHeaders = false;
			// Показать/скрыть панель группировки
			view.OptionsView.ShowGroupPanel = false;
			// Показать/скрыть строку индексов
			view.OptionsView.ShowIndicator = false;
			// Показ или скрытие верхнего колонтитула
			view.OptionsPrint.PrintHeader = false;
			// Показ или скрытие нижнего колонтитула
			view.OptionsPrint.PrintFooter = false;
			
			// Добавление столбца CellRenderer.ColumnName для печати
			var column = new GridColumn() { Name = ColumnName, Visible = true };
			// Adds one visible column named ColumnName. With auto-population off, this is the only
			// column this method creates.
			view.Columns.Add(column);
		}

		/// <summary>
		/// Called by Attach after the view is stored.
		/// </summary>
		protected virtual void SubscribeEvents(GridView view)
		{
		}
		
		/// <summary>
		/// Called by Detach.
		/// </summary>
		protected virtual void UnsubscribeEvents(GridView view)
		{
		}
		
		/// <summary>
		/// Формирует отчет по части "отправка на печать"
		/// </summary>
		protected void Print(GridView view, CancelPrintRowEventArgs e)
		{
			// Invalid row handles and a null view are ignored without printing.
			if (view == null || !view.IsValidRowHandle(e.RowHandle))
			{
				return;
			}

			var graphics = (BrickGraphics)e.BrickGraphics;
			var pageSize = graphics.ClientPageSize;

			// Выполнение действий перед созданием таблицы
			BeforePrintRow(view, e);

			// Дополнительные расчеты ширины
			var paintAreaOffsetX = 0;
			// Child levels are indented by the parent GridView's LevelIndent when it is positive.
			if ((view.ParentView as GridView)?.LevelIndent > 0)
			{
				paintAreaOffsetX = ((GridView)view.ParentView).LevelIndent;
			}
			// The width is reduced by 2 and by the indent. A page width of 700 with an indent of
			// 20 gives 678.
			var paintAreaWidth = pageSize.Width - 2 - paintAreaOffsetX;

			// Отображение в развернутом виде
			if (view.OptionsPrint.ExpandAllDetails)
			{
				// The master row is expanded so that its detail view exists when the child rows
				// are printed below.
				view.ExpandMasterRow(e.RowHandle);
			}
			
			// Создаем BrickGraphics со всеми расчетами & формированием новой части отчета
			var painter = CreatePainter(view.GetRow(e.RowHandle), paintAreaWidth, graphics);

			if (painter != null)
			{
				// The height is rounded up, so 57.2 becomes 58, which keeps the next row from
				// overlapping.
				var rowHeight = Convert.ToInt32(Math.Ceiling(painter.GetAllRowsHeight()));
				
				var paintBounds = new Rectangle(
					e.X,
					e.Y,
					Convert.ToInt32(Math.Round(paintAreaWidth)),
					rowHeight);

				// Переносим на печать созданный новый BrickGraphics
				painter.Print(paintBounds, graphics, e.PS, GetType());
				
				// Задаем позицию новой сформированной строки
				e.Y += rowHeight;

				if (view.IsMasterRow(e.RowHandle))
				{
					// Only the first child renderer whose relation gives a detail view is used for
					// this row.
					var currentChild = ChildRenderers
						.Select(child => new { child, childView = view.GetDetailView(e.RowHandle, view.GetRelationIndex(e.RowHandle, child.RelationName)) })
						.Where(c => c.childView != null)
						.Select(c => new Tuple<CellRenderer, GridView>(c.child, c.childView as GridView))
						.FirstOrDefault();

					if (currentChild != null)
					{
						var childView = currentChild.Item2;
						// Each child row is printed at the current e.Y through its own event args.
						for (int i = 0; i < childView.RowCount; i++)
						{
							var childPrintRowEventArgs = new CancelPrintRowEventArgs(
								e.PS,
								e.Graphics,
								e.BrickGraphics,
								i,
								e.Level,
								e.X,
								e.Y);

							currentChild.Item1.Print(childView, childPrintRowEventArgs);

							// e.Y moves to one unit past where the child finished. For example,
							// e.Y 100 with the child ending at 140 gives 141.
							e.Y += childPrintRowEventArgs.Y - e.Y + 1;
						}
					}
				}
			}
		}
			
		/// <summary>
		/// Подключение необходимого параметра для работы генератора
		/// </summary>
		/// <param name="view"></param>
		private void Attach(GridView view)
		{
			// Unsubscribes from whatever view is currently held before the new one is stored.
			Detach(gridView);

			if (view == null)
			{
				return;
			}
			gridView = view;
			SubscribeEvents(view);
		}

		/// <summary>
		/// Отключение параметра
		/// </summary>
		/// <param name="view"></param>
		private void Detach(GridView view)
		{
			if (view == null)
			{
				return;
			}

			UnsubscribeEvents(view);
		}

		#region IDisposable Members
		/// <summary>
		/// Очищение памяти для совместного использования
		/// </summary>
		protected virtual void DoDispose()
		{
			// Unsubscribes from the view, disposes every child renderer, then drops the
			// references.
			if (gridView != null)
			{
				Detach(gridView);
			}
			foreach (var child in ChildRenderers)
			{
				child.Dispose();
			}
			gridView = null;
			ChildRenderers.Clear();
		}
		
		private bool disposedValue;
		/// <summary>
		/// Выполняет преобразование объекта в высвободившуюся память
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// The disposedValue flag makes later calls no-ops. DoDispose runs only when disposing
			// is true.
			if (!disposedValue)
			{
				if (disposing)
				{
					DoDispose();
				}
				disposedValue = true;
			}
		}

		/// <summary>
		/// Изменяет значение в высвободившуюся память
		/// </summary>
		public void Dispose()
		{
			// The public entry point, which always disposes managed resources.
			Dispose(true);
		}

		#endregion
	}

	
}
