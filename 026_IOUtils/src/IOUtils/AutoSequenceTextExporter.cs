/*
 * Turns an autotest template into line-based "autoseq" text, where each line is a dot-joined path
 * of Name[attributes] segments. The constructor walks the template's tree of folders and test
 * links, starting from the root entries, and builds a flat, depth-first list of ExportItem
 * objects. ToTextStructure joins each item's text, and ExportTo writes that text to a file. Each
 * nested ExportItem subclass renders its own segment. Children created while rendering (header,
 * steps, commands, parameters, measurement values) take their parent as Owner, so each child's
 * path starts with the parent's path. An item caches its path the first time it is rendered, so
 * Owner, Id, Guid and Caption must be set before any text is produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Text;
using System.IO;
using Manager.Database.Autotests;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Database.InterlayerTools;

namespace IOUtils
{
	/// <summary>
	/// Стурктурированный текст при выбранной опции <see cref="AutotestSaveType.AtSequence"/>.
	/// </summary>
	public sealed class AutoSequenceTextExporter : Manager.Database.Interfaces.IToTextStructure
	{
		#region Fields
		/// <summary>
		/// Источник данных для экспорта.
		/// </summary>
		private readonly AutotestTemplate template;

		/// <summary>
		/// Структура экспорта. Формируется из шаблона конструктора автотестов.
		/// </summary>
		private readonly List<ExportItem> exportStructure = new List<ExportItem>( );
		#endregion

		/// <summary>
		/// Инициализирует экземпляр класса для конкретного шаблона. Данные
		/// из шаблона будут экспортированы при выполнении метода <see cref="ToTextStructure"/>.
		/// </summary>
		/// <param name="template">Шаблон конструктора автотестов.</param>
		/// <exception cref="ArgumentNullException">
		/// Выбрасывается, когда <paramref name="template"/> равен <c>null</c>.
		/// </exception>
		public AutoSequenceTextExporter( AutotestTemplate template )
		{
			this.template = template ?? throw new ArgumentNullException( );
			// The export list is built once, here. Later changes to the template's tree are not
			// picked up, but the tests' steps and values are read each time text is generated.
			exportStructure.AddRange( BuildExportStructure( template ) );
		}

		/// <summary>
		/// Формирует текст в формате autoseq из заданного шаблона тестов.
		/// </summary>
		/// <param name="exportEmpty">
		/// Опционально. Укажите <c>true</c>, если следует экспортировать даже пустые
		/// значения полей файла.
		/// </param>
		public string ToTextStructure( bool exportEmpty = false )
		{
			// Each item's text already ends with its own line breaks, so the pieces are joined
			// with no separator.
			return string.Join( String.Empty, exportStructure.Select( item => item.ToTextStructure( exportEmpty ) ) );
		}

		/// <summary>
		/// Выполняет экспорт шаблона тестов в файл.
		/// </summary>
		public void ExportTo( string filenameWithPath )
		{
			if ( string.IsNullOrEmpty( filenameWithPath ) ) {
				throw new ArgumentNullException( nameof( filenameWithPath ) );
			}

			// The directory part of the path must already exist. The method does not create it.
			if ( !Directory.Exists( Path.GetDirectoryName( filenameWithPath ) ) ) {
				throw new DirectoryNotFoundException( Path.GetDirectoryName( filenameWithPath ) );
			}

			// A file export always includes empty values. The default of ToTextStructure is to
			// skip them.
			string content = ToTextStructure( true );
			// Only trailing CR/LF characters are removed, so the file does not end with a blank
			// line. Line breaks inside the text are kept.
			File.WriteAllText( filenameWithPath, content.TrimEnd( Environment.NewLine.ToCharArray( ) ) );
		}

		/// <summary>
		/// Формирует структуру экспорта из заданного шаблона тестов.
		/// </summary>
		private List<ExportItem> BuildExportStructure( AutotestTemplate template )
		{
			// Links whose ParentId is either of these values are treated as top-level entries of
			// the tree.
			var rootIds = new[ ] { "0", "-1" };
			var childIndex = BuildChildIndex( template.TreeViewLinks );
			var testIndex = BuildTestIndex( template.AutotestItems );

			var structure = new List<ExportItem>( );
			// The order of the output follows the order of TreeViewLinks: each top-level link,
			// then its descendants, then the next top-level link.
			structure.AddRange(GenerateExportItems( template.TreeViewLinks.Where( e => rootIds.Contains(e.ParentId ) ),
			                                        childIndex, testIndex ) );

			return structure;
		}

		/// <summary>
		/// Формирует структуру экспорта из заданного списка узлов и связей.
		/// </summary>
		/// <param name="treeListItems">Элементы шаблона.</param>
		/// <param name="childIndex">Индекс ссылок относительно их родительских элементов.</param>
		/// <param name="testIndex">Индекс тестов по их идентификаторам.</param>
		/// <param name="owner">Родительский элемент экспорта.</param>
		private IEnumerable<ExportItem> GenerateExportItems( IEnumerable<IAutotestTreeListItem> treeListItems,
			Dictionary<string, List<IAutotestTreeListItem>> childIndex, Dictionary<string, Autotest> testIndex,
			ExportItem owner = null )
		{
			var items = new List<ExportItem>( );
			foreach ( IAutotestTreeListItem link in treeListItems ) {
				// A folder is added before its children. Each child item gets this folder item as
				// Owner, so a child's line is prefixed with the folder's path, for example
				// "F[C=Suite].AT[C=Login]".
				if ( link is AutotestFolder folder ) {
					var exportItem = new FolderItem( folder ) { Owner = owner };
					items.Add( exportItem );

					// A folder with no entry in the child index has no children and produces only
					// its own line.
					if ( childIndex.ContainsKey( folder.Id ) ) {
						items.AddRange( GenerateExportItems( childIndex[ folder.Id ], childIndex, testIndex, exportItem ) );
					}
				}
				else if ( link is AutotestLink testLink ) {
					// The test is looked up by Id in AutotestItems. A link whose test is not found
					// produces no output at all.
					var autotest = template.AutotestItems.FirstOrDefault( e => e.Id == testLink.AutotestID );
					if ( autotest != null ) {
						items.Add( new AutoSequenceItem( autotest ) { Owner = owner } );
					}
				}
			}

			return items;
		}

		/// <summary>
		/// Создаёт индекс, в котором можно получить все ссылки, которые имеют указанный родительский элемент.
		/// </summary>
		private Dictionary<string, List<IAutotestTreeListItem>> BuildChildIndex( IAutotestTreeListItemCollection nodes )
		{
			// Groups every tree link by its ParentId, keeping the order of the collection within
			// each group, so the recursion can read a folder's children directly.
			var index = new Dictionary<string, List<IAutotestTreeListItem>>( );
			foreach ( IAutotestTreeListItem item in template.TreeViewLinks ) {
				if ( !index.ContainsKey( item.ParentId ) ) {
					index[ item.ParentId ] = new List<IAutotestTreeListItem>( );
				}

				index[ item.ParentId ].Add( item );
			}

			return index;
		}

		/// <summary>
		/// Создаёт индекс, в котором можно получить тест по его идентификатору.
		/// </summary>
		private Dictionary<string, Autotest> BuildTestIndex( AutotestCollection tests ) 
		{
			var index = new Dictionary<string, Autotest>( );
			foreach ( Autotest at in tests ) {
				// If two tests share an Id, the one that comes later in the collection replaces
				// the earlier one.
				index[ at.Id ] = at;
			}

			return index;
		}

		/// <summary>
		/// The base for every exported node. It renders the node's path line from Name, Id or Guid,
		/// Caption and the chain of owners.
		/// </summary>
		public abstract class ExportItem : Manager.Database.Interfaces.IToTextStructure
		{
			#region Fields
			/// <summary>
			/// Holds the path once it has been computed. Because Name always adds "[...]", the
			/// value is never empty after the first call, so later changes to Owner, Id or Caption
			/// are not reflected.
			/// </summary>
			private string cachedBasicTextStructure = string.Empty;
			#endregion

			#region Properties
			/// <summary>
			/// Возвращает строковое представление имени элемента экспорта в структурированный текст.
			/// </summary>
			protected abstract string Name
			{
				get;
			}

			public string Guid
			{
				get;
				set;
			}

			public int? Id
			{
				get; set;
			}
			public string Caption
			{
				get; set;
			}

			public ExportItem Owner
			{
				get; set;
			}
			#endregion

			public virtual string ToTextStructure( bool exportEmpty = false )
			{
				return GetBasicTextStructure( );
			}

			protected virtual string GetBasicTextStructure( )
			{
				if ( !string.IsNullOrEmpty( cachedBasicTextStructure ) ) {
					return cachedBasicTextStructure;
				}

				var attrs = new List<string>( );
				// Id takes precedence over Guid. When both are set, only "Id=" is written.
				if ( Id.HasValue ) {
					attrs.Add( $"Id={Id.Value}" );
				}
				else if ( !string.IsNullOrEmpty( Guid ) ) {
					attrs.Add( "Guid=" + Guid );
				}

				if ( !string.IsNullOrEmpty( Caption ) ) {
					attrs.Add( "C=" + Caption );
				}

				// The attributes are joined with "|". For example, Id 5 with Caption "X" gives
				// "Id=5|C=X", and a node with no attributes gives "Name[]".
				var attrsString = string.Join( "|", attrs );
				var structure = new List<string>( );
				if ( Owner != null ) {
					// The owner's path is computed recursively, so a parameter's path reads like
					// "F[C=A].AT[C=T].ST[C=S].SC[Id=3].CP[Id=9]".
					structure.Add( Owner.GetBasicTextStructure( ) );
				}

				structure.Add( Name + "[" + attrsString + "]" );
				string result = string.Join( ".", structure );
				cachedBasicTextStructure = result;
				return result;
			}
		}

		[System.Diagnostics.DebuggerDisplay( "ExportItem: [{Name}]: [{Caption}]" )]
		public class GenericItem : ExportItem
		{
			/// <summary>
			/// The name is supplied by the caller. It is used for "HD", "FT", "MP", "ML" and "MR"
			/// segments.
			/// </summary>
			protected override string Name
			{
				get;
			}

			public GenericItem(string name) {
				Name = name ?? throw new ArgumentNullException( nameof( name ) );
			}
		}

		[System.Diagnostics.DebuggerDisplay( "AutoSequenceItem: {Caption}" )]
		public class AutoSequenceItem : ExportItem
		{
			#region Fields
			private readonly Autotest autotest;
			#endregion

			protected override string Name
			{
				get
				{
					return "AT";
				}
			}

			public AutoSequenceItem( Autotest autotest )
			{
				this.autotest = autotest;
				Caption = autotest.Name;
			}

			public override string ToTextStructure( bool exportEmpty = false )
			{
				string currentStructure = GetBasicTextStructure( );
				var result = new StringBuilder( );
				result.AppendLine( currentStructure );

				// Only the first header step and the first footer step are written. They go before
				// and after all other steps, whatever their position in Steps.
				var headerStep = autotest.Steps.OfType<HeaderStep>( ).FirstOrDefault( );
				if ( headerStep != null ) {
					var item = new GenericItem( "HD" ) { Caption = headerStep.Name, Owner = this };
					result.AppendLine( item.ToTextStructure( exportEmpty ) );
				}

				// Append is used instead of AppendLine because a StepItem's text already ends with
				// a line break for each line it contains.
				foreach ( IATStep step in autotest.Steps.Where( e => !( e is HeaderStep ) && !( e is FooterStep ) ) ) {
					var item = new StepItem( step ) { Owner = this };
					result.Append( item.ToTextStructure( exportEmpty ) );
				}

				var footerStep = autotest.Steps.OfType<FooterStep>( ).FirstOrDefault( );
				if ( footerStep != null ) {
					var item = new GenericItem( "FT" ) { Caption = footerStep.Name, Owner = this };
					result.AppendLine( item.ToTextStructure( exportEmpty ) );
				}

				return result.ToString( );
			}
		}

		[System.Diagnostics.DebuggerDisplay( "FolderItem: {Caption} | {Guid}" )]
		internal class FolderItem : ExportItem
		{
			protected override string Name
			{
				get
				{
					return "F";
				}
			}

			public FolderItem( AutotestFolder folder )
			{
				Caption = folder.Name;
			}

			public override string ToTextStructure( bool exportEmpty = false )
			{
				var result = new StringBuilder( );
				// A folder writes only its own path line. Its children are separate items in the
				// exporter's list.
				result.AppendLine( GetBasicTextStructure( ) );
				return result.ToString( );
			}
		}

		[System.Diagnostics.DebuggerDisplay( "StepItem: {Caption}" )]
		internal class StepItem : ExportItem
		{
			#region Fields
			private readonly IATStep step;
			#endregion

			protected override string Name
			{
				get
				{
					return "ST";
				}
			}

			public StepItem( IATStep step )
			{
				this.step = step;
				Caption = step.Name;
			}

			public override string ToTextStructure( bool exportEmpty = false )
			{
				var sb = new StringBuilder( );
				sb.AppendLine( GetBasicTextStructure( ) );

				// A factory creates each command item so that the item's type, and so its segment
				// name, matches the concrete command type.
				foreach ( IATCommand command in step.Commands ) {
					StepCommandItem item = StepCommandItem.From( command, this );
					sb.Append( item.ToTextStructure( exportEmpty ) );
				}

				return sb.ToString( );
			}
		}

		[System.Diagnostics.DebuggerDisplay( "CommandItem: {Caption}" )]
		internal class StepCommandItem : ExportItem
		{
			#region Fields
			/// <summary>
			/// Maps command types to the item type that renders them. The lookup uses the exact
			/// runtime type, so a subclass of a mapped type falls back to the plain "SC" item.
			/// </summary>
			private static readonly Dictionary<Type, Type> stepCommandItemsByType = new Dictionary<Type, Type> {
				{ typeof( ATCFlowCommand ), typeof( FlowCommandItem ) },
				{ typeof( ATCInspection ), typeof( InspectionCommandItem ) },
				{ typeof( ATCCustomInspection ), typeof( CustomInspectionCommandItem ) },
				{ typeof( ATCMeasurement ), typeof(MeasurementCommandItem) }
			};

			private readonly IATCommand command;
			#endregion

			protected override string Name
			{
				get
				{
					return "SC";
				}
			}

			/// <summary>
			/// The command's Id goes into the path as "Id=". Subclasses add their own name and
			/// extra lines.
			/// </summary>
			internal protected StepCommandItem( IATCommand command )
			{
				this.command = command;
				Id = command.Id;
			}

			public override string ToTextStructure( bool exportEmpty = false )
			{
				var sb = new StringBuilder( );
				sb.AppendLine( GetBasicTextStructure( ) ?? "" );

				foreach ( CommandParameter parameter in command.Parameters ) {
					var item = new CommandParameterItem( parameter ) { Owner = this };
					sb.Append( item.ToTextStructure( exportEmpty ) );
				}

				return sb.ToString( );
			}

			public static StepCommandItem From( IATCommand command, ExportItem owner = null )
			{
				Type commandType = command.GetType( );

				StepCommandItem instance;
				if ( stepCommandItemsByType.ContainsKey( commandType ) ) {
					// Activator passes the command to the mapped type's constructor, which takes
					// one IATCommand argument.
					instance = (StepCommandItem)Activator.CreateInstance( stepCommandItemsByType[ commandType ], command );
				}
				else {
					instance = new StepCommandItem( command );
				}

				// Owner is set right after construction and before any text is generated, because
				// the first path is cached.
				instance.Owner = owner;
				return instance;
			}
		}

		internal class FlowCommandItem : StepCommandItem
		{
			protected override string Name
			{
				get
				{
					return "FC";
				}
			}

			public FlowCommandItem( IATCommand command ) : base( command ) { }
		}

		internal class InspectionCommandItem : StepCommandItem
		{
			#region Fields
			private readonly ATCInspection inspectionCommand;
			#endregion

			protected override string Name
			{
				get
				{
					return "I";
				}
			}

			public InspectionCommandItem( IATCommand command ) : base( command )
			{
				this.inspectionCommand = (ATCInspection)command;
			}

			public override string ToTextStructure( bool exportEmpty = false )
			{
				string currentStructure = GetBasicTextStructure( );
				var result = new StringBuilder( );
				// The status is added to the command's own line. For example, "…I[Id=4].S[Passed]"
				// if Value is "Passed".
				result.AppendLine( $"{currentStructure}.S[{inspectionCommand.Inspection.Status.Value}]" );

				// Values are written in ascending order of their definition Id, so the output does
				// not depend on the order of the collection.
				foreach ( InspectionRowObject value in inspectionCommand.Inspection.Values.OfType<InspectionRowObject>( ).OrderBy( e => e.InspectionDefinition.Id ).ToArray( ) ) {
					string valueString = string.Empty;
					MPredefinedValue predefinedValue = value.Value;
					if ( predefinedValue != null ) {
						valueString = DatasourceHelper.ValueToString( predefinedValue );
					}

					// A value with no predefined value becomes an empty string. It is written only
					// when exportEmpty is true.
					if ( !string.IsNullOrEmpty( valueString ) | exportEmpty ) {
						// The value segment reuses the name "I", giving lines like
						// "…I[Id=4].I[Id=2|C=Color].V=[Red]".
						result.AppendLine( $"{currentStructure}.{Name}[Id={value.InspectionDefinition.Id}|C={value.InspectionDefinition.Caption}].V=[{valueString}]" );
					}
				}

				foreach ( CommandParameter parameter in inspectionCommand.Parameters ) {
					var item = new CommandParameterItem( parameter ) { Owner = this };
					result.Append( item.ToTextStructure( exportEmpty ) );
				}

				return result.ToString();
			}
		}

		internal class CustomInspectionCommandItem : StepCommandItem
		{
			protected override string Name
			{
				get
				{
					return "CI";
				}
			}

			public CustomInspectionCommandItem( IATCommand command ) : base( command ) { }
		}

		internal class MeasurementCommandItem : StepCommandItem
		{
			#region Fields
			private readonly ATCMeasurement measurement;
			#endregion

			protected override string Name
			{
				get
				{
					return "M";
				}
			}

			public MeasurementCommandItem( IATCommand command ) : base( command )
			{
				// Any command that is not an ATCMeasurement is rejected here.
				measurement = ( command as ATCMeasurement ) ?? throw new ArgumentException( "ATCMeasurement type expected.", nameof( command ) );
			}

			public override string ToTextStructure( bool exportEmpty = false )
			{
				StringBuilder sb = new StringBuilder( );
				// The base output supplies the command's "M[Id=…]" line and its parameter lines
				// before the measurement values are written.
				sb.Append( base.ToTextStructure( exportEmpty ) );

				// InterpretAll is called before Values is read.
				measurement.Measurement.InterpretAll( );
				foreach ( IMeasurementViewValue measurementValue in measurement.Measurement.Values ) {
					GenericItem item = null;
					// Only values in the Parameters, Limits and Results categories are exported.
					// Values in any other category are skipped.
					switch ( measurementValue.CategoryIndex ) {
						case DataHelper.CategoryIndex.Parameters:
							item = new GenericItem( "MP" ) { Id = measurementValue.ObjectDefinitionId };
							break;
						case DataHelper.CategoryIndex.Limits:
							item = new GenericItem( "ML" ) { Id = measurementValue.ObjectDefinitionId };
							break;
						case DataHelper.CategoryIndex.Results:
							item = new GenericItem( "MR" ) { Id = measurementValue.ObjectDefinitionId };
							break;
					}

					if ( item != null ) {
						// The value item has no owner, so its text is just "MP[Id=7]". The line
						// becomes "…M[Id=3].MP[Id=7].V=[value]". These lines are written even when
						// the value is empty, whatever exportEmpty is.
						sb.AppendLine( $"{GetBasicTextStructure( )}.{item.ToTextStructure( false )}.V=[{measurementValue.Value}]" );
					}
				}

				return sb.ToString();
			}
		}

		[System.Diagnostics.DebuggerDisplay( "CommandParameterItem: {Caption} | {Id}" )]
		internal class CommandParameterItem : ExportItem
		{
			#region Fields
			private readonly CommandParameter parameter;
			#endregion

			protected override string Name
			{
				get
				{
					return "CP";
				}
			}

			public CommandParameterItem( CommandParameter parameter )
			{
				this.parameter = parameter;
				Id = parameter.Id;
			}

			public override string ToTextStructure( bool exportEmpty = false )
			{
				var sb = new StringBuilder( );
				// When the parameter's value is empty and exportEmpty is false, an empty string is
				// returned and no line is written.
				if ( !string.IsNullOrEmpty( parameter.Value ) | exportEmpty ) {
					sb.AppendLine( $"{GetBasicTextStructure( )}.V=[{parameter.Value}]" );
				}

				return sb.ToString( );
			}
		}
	}
}
