/*
 * Manages the collection of profile parameters and the named groups they belong to. Parameters and
 * groups are loaded from an XML file or a general SQLite database, can be saved back to XML, and
 * can be shown as a tree. Group data is always loaded before the parameters, because each
 * parameter finds its group by group GUID among the groups already loaded. Caption and description
 * translations for one language are saved to or loaded from a per-language XML file, or read from
 * a translation database. The Add overloads ignore a parameter whose Id is already present, so the
 * first one loaded wins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.Errors;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.Core;
using InterLayer.LanguageSupport;
using Serilog;
using SmartHelpers;
using SqlLiteIxvoTro;

namespace InterLayer.DBParameters.DataSets.ProfileParameters
{
    /// <summary>
    /// ProfileParameters entitty.
    /// </summary>
    [Serializable]
    public class ProfileParameters : CoreEntities<ProfileParameter, ProfileParameters>
    {
        public override void LoadFromXml(XElement element)
        {
            // Must run first: the group lookups further down search GenericNamedGroups, which this
            // call fills.
            LoadHeaderAndGroupDataFromXml( element );
            var usableProfiles = new List<Tuple<string, int, ProfileParameter>>();
            var xmlDbparams = element.Element( "ProfileParameters" ).Elements( ProfileParameter.XmlTagName );
            foreach (var xDbParam in xmlDbparams)
            {
                var dbParam = ProfileParameter.FromXml( xDbParam );
                // A grouped parameter keeps its position from the pIndex attribute on its
                // GroupGuId child, while an ungrouped one keeps it on its own element; a missing
                // attribute gives -1.
                if (dbParam.groupGuIdCode != null)
                {
                    var possInd = -1;
                    if (!xDbParam.Element( "GroupGuId" ).IsObjNullOrEmpty() &&
                        !xDbParam.Element( "GroupGuId" ).Attribute( "pIndex" ).IsObjNullOrEmpty())
                    {
                        possInd = Convert.ToInt32( xDbParam.Element( "GroupGuId" ).Attribute( "pIndex" ).Value );
                    }
                    usableProfiles.Add( new Tuple<string, int, ProfileParameter>( dbParam.groupGuIdCode,
                                                                                  possInd,
                                                                                  dbParam ) );
                    // SingleOrDefault throws if two loaded groups share this GUID and leaves
                    // GenericGroup null if none has it.
                    dbParam.GenericGroup = GenericNamedGroups.SingleOrDefault( x =>
                                                                                  string.CompareOrdinal(
                                                                                      x.GroupGuId,
                                                                                      dbParam.groupGuIdCode ) ==
                                                                                  0 );
                }
                else
                {
                    var possInd = -1;
                    if (!xDbParam.Attribute( "pIndex" ).IsObjNullOrEmpty())
                    {
                        possInd = Convert.ToInt32( xDbParam.Attribute( "pIndex" ).Value );
                    }
                    usableProfiles.Add( new Tuple<string, int, ProfileParameter>( null, possInd, dbParam ) );
                }
            }

            // Parameters are added group by group in group order, then the ungrouped ones. Within
            // each pass they are sorted by position, and the sort is stable: positions 2, -1 and 0
            // are added as -1, 0, 2, and equal positions keep file order. A parameter whose group
            // code matches no loaded group is not added in either pass.
            foreach (var genericGrp in GenericNamedGroups)
            {
                foreach (var dbparams in usableProfiles
                                         .Where( x => x.Item1 == genericGrp.GroupGuId )
                                         .OrderBy( x => x.Item2 ))
                {
                    Add( dbparams.Item3, genericGrp );
                }
            }
            foreach (var dbparams in usableProfiles
                                     .Where( x => String.IsNullOrEmpty( x.Item1 ) )
                                     .OrderBy( x => x.Item2 ))
            {
                Add( dbparams.Item3 );
            }
        }

        public override void LoadFromSqLite(string path)
        {
            // The connection uses integrated password handling only when the application
            // configuration selects the Integrated mode.
            var usePasswordManaging =
                AppConfigInstance.DataBaseAppConfig.PasswordManaging == AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var db = ToSqlInterface
                .ConnectToTheDataBase( path, false, usePasswordManaging, SqliteDataBaseType.GeneralDataBase );
            
            var usableProfiles = new List<Tuple<long, int>>();
            // The group type and the parameter and attribute families are fixed numbers in the
            // queries, so only rows with these exact values are loaded.
            var selectStr = $@"SELECT * FROM {"GeneralNamedGroups"} WHERE GroupTypeId = {500}";
            var gNamedGroups = db.GetDataTable( selectStr );
            LoadHeaderAndGroupDataFromSqLite( gNamedGroups, null );
            var parameterT = db.GetDataTable( $@"SELECT * FROM {"Parameters"} WHERE ParameterFamily = {501}" );
            var attributesT = db.GetDataTable( $@"SELECT * FROM {"AttributeValues"} WHERE FamilyId = {502}" );
            foreach (DataRow row in parameterT.Rows)
            {
                var id = Convert.ToInt64( row["Id"] );
                // This lazy filter runs inside FromDataRow; Field<long> throws if a ParentId cell
                // holds DBNull.
                var attributes = attributesT.AsEnumerable()
                                            .Where( selectedRow => selectedRow.Field<long>( "ParentId" ) == id );
                var dbParam = ProfileParameter.FromDataRow( row, attributes );
                if (!String.IsNullOrEmpty( row["ParameterPointerToParameter"].ToString() ))
                {
                    var pid = Convert.ToInt32( row["ParameterPointerToParameter"].ToString() );
                    usableProfiles.Add( new Tuple<long, int>( id, pid ) );
                }
                // Unlike the XML path, parameters are added in table row order with no position
                // sorting, and each grouped one goes into its group right away.
                if (!String.IsNullOrEmpty( dbParam.groupGuIdCode ))
                {
                    dbParam.GenericGroup = GenericNamedGroups.SingleOrDefault( x =>
                                                                                  string.CompareOrdinal(
                                                                                      x.GroupGuId,
                                                                                      dbParam.groupGuIdCode ) ==
                                                                                  0 );

                    Add( dbParam, dbParam.GenericGroup );
                }
                else
                {
                    Add( dbParam );
                }
            }
        }

        public override XElement ToXml()
        {
            var file = CreateBaseXmlNode( ObjectHeaderDataValues, "ProfileParametersObjects");
            var profileParameters = new XElement( "ProfileParameters" );
            // Elements are written in Id order, but the positions passed along are the index in
            // this collection and, for grouped parameters, the index within their group.
            foreach (var parameter in this.OrderBy(x=> x.Id))
            {
                if (String.IsNullOrEmpty( parameter.groupGuIdCode ))
                {
                    profileParameters.Add( parameter.ToXml( IndexOf( parameter ), -1 ) );
                }
                else
                {
                    // Single throws if no group, or more than one, has the parameter's group GUID.
                    var grp = GenericNamedGroups.Single( x => x.GroupGuId == parameter.groupGuIdCode );
                    profileParameters.Add( parameter.ToXml( IndexOf( parameter ), grp.IndexOf( parameter ) ) );
                }
            }
            file.Add( profileParameters );
            return file;
        }

        public override SavableErrors SaveList()
        {
            // The file is written only when validation finds no errors; the error list is returned
            // in both cases, so callers check its Count to know whether anything was saved.
            var errors = IsSavable( true );
            if (errors.Count == 0)
            {
                // Saving replaces the file at the configured profile parameters path.
                ToXml()
                    .Save( AppConfigInstance.XmlAppConfig.BaseStructures
                                            .XMLProfileParametersFilePath );
            }
            return errors;
        }

        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null,
                                                      Font baseFont = null)
        {
            // A temporary parameter with Id -1 serves only as the root node's caption and Tag; it
            // is never added to the collection.
            var ca = new ProfileParameter( -1, "ProfileParameters" );
            var parentNode = new CTreeNode( ca.Name ) { Tag = ca };
            CreateGroupParameterTreeView( parentNode );
            return parentNode;
        }

        private void CreateGroupParameterTreeView(CTreeNode parentNode)
        {
            // Starts with all parameters and removes each one as it is placed under a group, so
            // the leftovers are exactly the ungrouped ones, added directly under the root after
            // every group node.
            var remPam = new List<ProfileParameter>();
            remPam.AddRange( this );
            foreach (var genGrp in GenericNamedGroups )
            {
                var groupC = genGrp.ToTreeViewStructure( "ProfileParametersGroups" );
                // A parameter that belongs to several groups appears under each of them.
                foreach (var param in genGrp)
                {
                    groupC.Nodes.Add( param.ToTreeViewNodes( new TreeViewNodesSettings() { Coloring = true} ) );
                    remPam.Remove( param );
                }
                parentNode
                    .Nodes
                    .Add( groupC );
            }
            foreach (var remDb in remPam )
            {
                parentNode
                    .Nodes
                    .Add( remDb.ToTreeViewNodes( new TreeViewNodesSettings() { Coloring = true } ) );
            }
        }

        /// <summary>
        /// The duplicate check compares Ids by scanning the whole collection; a parameter whose Id
        /// is already present is silently skipped.
        /// </summary>
        public void Add(ProfileParameter parameter)
        {
            if (this.Any( x => x.Id == parameter.Id ))
            {
                return;
            }
            base.Add( parameter );
        }
        public void Add(ProfileParameter parameter, string groupName)
        {
            if (this.Any( x => x.Id == parameter.Id ))
            {
                return;
            }
            base.Add( parameter );
            // The second argument is passed on as a group GUID, and the parameter is placed in
            // that group only after it joins the collection.
            AddNodeToGroupByGui( parameter, groupName );
        }

        public void Add(ProfileParameter parameter, GenericNamedGroup<ProfileParameter> genericNamedGroup)
        {
            if (this.Any( x => x.Id == parameter.Id ))
            {
                return;
            }
            base.Add( parameter );
            AddNodeToGroupByGui( parameter, genericNamedGroup.GroupGuId );
        }

        /// <summary>
        ///   Remove potrebny parameter fzaroven ho odstrani ze vsech skupin ve kterych je obsazne.
        /// </summary>
        /// <param name="parameter"> Odstranovany DataBazovy parametr. </param>
        public List<object> Remove(ProfileParameter parameter)
        {
            // A parameter whose Id is not in the collection is ignored; every path returns null.
            if (this.All( x => x.Id != parameter.Id ))
            {
                return null;
            }
            var removeGroups = new List<string>();
            // Group names are collected first and removed after the loop, since removing from
            // GenericNamedGroups while enumerating it would throw. Any group left with no members
            // is dropped, including one that was already empty.
            foreach (var group in GenericNamedGroups)
            {
                if (@group.Any( x => x.Id == parameter.Id ))
                {
                    @group.Remove( @group.Single( x => x.Id == parameter.Id ) );
                }
                if (@group.Count < 1)
                {
                    removeGroups.Add( @group.GroupName );
                }
            }
            foreach (var rgr in removeGroups)
            {
                // Groups are removed by name, so SingleOrDefault throws if two groups share a
                // name.
                GenericNamedGroups.Remove( GenericNamedGroups.SingleOrDefault( x => x.GroupName == rgr ) );
            }

            base.Remove( parameter );
            return null;
        }


        public override bool SaveTranslatedLanguage(Language language)
        {
            // The folder is created when missing; a failure here is not caught, unlike the file
            // save below.
            var folder = $@"{AppConfigInstance.XmlAppConfig.BaseStructuresFolder}\LanguageSupport\{language.LanguagePackFolder}\";
            var directory = new DirectoryInfo( folder );
            if (!directory.Exists)
            {
                directory.Create();
            }
            var f = new XElement( "DataBaseProfileParametersTranslatedObjects" );
            f.Add( new XElement( "DataDisplayVersion", ObjectHeaderDataValues.InterLayerVersion ) );
            f.Add( new XElement( "TranslateVersion", "1" ) );
            // The group translations go into the file only when at least one group produced a
            // translated element.
            var translatedGrNames = TranslateGroups( language );
            if(translatedGrNames.Elements().Any())
            {
                f.Add( translatedGrNames );
            }

            var dbProfileParametersTranslated = new XElement( "DataBaseProfileParametersTranslated" );
            foreach (var profileParameter in this)
            {
                // Parameters for which TranslateWithAttributes returns null are left out.
                var x = profileParameter.TranslateWithAttributes( language, "DataBaseProfileParameterTranslated" );
                if (x != null)
                    dbProfileParametersTranslated.Add( x );
            }
            // With no translated parameter nothing is written and the result is still true, even
            // if groups had translations; because of this, every file this method writes contains
            // the translated parameters element.
            if (!dbProfileParametersTranslated.Elements().Any())
            {
                return true;
            }
            f.Add( dbProfileParametersTranslated );
            try
            {
                var path = $@"{folder}\{language.LanguageCodeForFiles + "_ProfileParameters"}.xml";
                f.Save( path );
            }
            catch (Exception)
            {
                // Only a failed save returns false.
                return false;
            }
            return true;
        }

        public override bool LoadTranslatedLanguage(Language language)
        {
            var folder = $@"{AppConfigInstance.XmlAppConfig.BaseStructuresFolder}\LanguageSupport\{language.LanguagePackFolder}\";
            var directory = new DirectoryInfo( folder );
            if (!directory.Exists)
            {
                return false;
            }
            var file =
                new FileInfo( $@"{folder}\{(language.LanguageCodeForFiles + "_ProfileParameters")}.xml" );
            if (!file.Exists)
            {
                return false;
            }
            // A missing folder or file returns false before this point, leaving current captions
            // untouched.
            var xfile = LoadGenericXml( file );

            if (!xfile.Element( "GenericGroups" ).IsObjNullOrEmpty())
            {
                LoadTranlatedGroups( language, xfile.Element( "GenericGroups" ) );
            }

            // Expects the element that SaveTranslatedLanguage always writes; if the file lacks it,
            // the Elements call throws.
            var translatedParams = xfile.Element( "DataBaseProfileParametersTranslated" );
            foreach (var translatedParam in translatedParams.Elements( "DataBaseProfileParameterTranslated" ))
            {
                // Translations are matched to parameters by the Id attribute; Ids with no loaded
                // parameter are skipped.
                var id = Convert.ToInt32( translatedParam.Attribute( "Id" ).Value );
                var param = GetById( id );
                if (param != null)
                {
                    param.LoadTranslatedElement( language, translatedParam );
                }
            }
            return true;
        }

        public override bool LoadTranslatedLanguageFromDataBase(Language language, string path)
        {
            var usePasswordManaging =
                AppConfigInstance.DataBaseAppConfig.PasswordManaging == AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var db = ToSqlInterface
                .ConnectToTheDataBase( path, false, usePasswordManaging, SqliteDataBaseType.LanguageTranslationDataBase );
            // Nejdriv se prelozi skupiny
            var groups = db.GetDataTable( $@"SELECT * FROM {"GeneralNamedGroups"} WHERE LangId = {language.Id} AND GroupTypeId = {500}" );
            foreach (DataRow groupRow in groups.Rows)
            {
                var guid = groupRow["GroupGuId"].ToString();
                // Translation rows are matched to loaded groups by GroupGuId, and rows with no
                // matching group are ignored.
                var group = GenericNamedGroups.SingleOrDefault( x => x.GroupGuId == guid );
                if (group != null)
                {
                    group.SetTranslatedCaption( language, groupRow["Caption"].ToString() );
                    group.SetTranslatedDescription( language, groupRow["Description"].ToString() );
                }
            }

            // Both queries pick rows by language Id and by the entity type's name as text.
            var parameters = db.GetDataTable( $@"SELECT * FROM {"Parameters"} WHERE LangId = {language.Id} AND Type = '{EntityType.ProfileParameters}'");
            var attributesT = db.GetDataTable( $@"SELECT * FROM {"AttributeValues"} WHERE LangId = {language.Id} AND Type = '{EntityType.ProfileParameters}'");

            foreach (DataRow row in parameters.Rows)
            {
                var id = Convert.ToInt32( row["Id"] );
                var dbInstance = GetById( id );
                // Attribute rows belong to a parameter through BaseId, while each attribute value
                // is found by the row's own Id within the parameter's Values.
                var attributes = attributesT.AsEnumerable()
                                            .Where( selectedRow => selectedRow.Field<long>( "BaseId" ) == id );
                if (dbInstance != null)
                {
                    dbInstance.SetTranslatedCaption( language, row["Caption"].ToString() );
                    dbInstance.SetTranslatedDescription( language, row["Description"].ToString() );

                    // Attribute captions are translated only when the parameter's value data type
                    // is marked as translatable; the parameter's own caption and description are
                    // set either way.
                    if (dbInstance.ValueDataType.BoolProperties.IsLanguageTranslatable)
                        foreach (DataRow attr in attributes)
                        {
                            var attrId = Convert.ToInt32( attr["Id"] );
                            var attrInst = dbInstance.Values.GetById( attrId );
                            if (attrInst != null)
                            {
                                attrInst.SetTranslatedCaption( language, attr["Caption"].ToString() );
                                attrInst.SetTranslatedDescription( language, attr["Description"].ToString() );
                            }
                        }
                }
            }
            // Returns true whenever no exception occurs, even if no row matched.
            return true;
        }
    }

}
