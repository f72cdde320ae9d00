/*
 * Exercises language loading and write-and-read-back round trips. These cover region and
 * inspection lists saved to the catalogue XML files, instruments and measurement holders through
 * ToXml and FromXml, a language entry, reserved-word translation files and area-group captions
 * from a SQLite translation database. Most tests build fresh list objects from the files and leave
 * the shared catalogue alone. Where a test does change shared state (measurement 12's limits or
 * the application configuration), a finally block puts it back.
 */
using System;
using System.IO;
using System.Linq;
using InterLayer.AppConfiguration;
using InterLayer.AreaGroups;
using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Instruments;
using InterLayer.LanguageSupport;
using InterLayer.Measurements.DataSets.Inspections;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.Support.ReservedAttributes;
using System.Xml.Linq;
using Xunit;
using Layer = global::InterLayer.InterLayer;

namespace Manager.Tests.InterLayer
{
    public class LanguageAndSavingTests
    {
        [Fact]
        public void LanguageLoadsAndReloads()
        {
            var intLayer = Catalogues.IntLayer;
            var german = intLayer.Languages.GetByName("German");
            var europe = intLayer.DbRegions.GetById(1);

            // LoadLanguage takes the id, while IsLanguageLoaded accepts either the Language object
            // or its id, as the two checks show.
            intLayer.LoadLanguage(german.Id);
            Assert.True(intLayer.IsLanguageLoaded(german));
            Assert.Equal("Europa", europe.GetCaption(german));
            Assert.Equal("Deutschland", europe.ChildRegions.GetById(1).GetCaption(german));
            // Loading German leaves the English caption in place, so captions are kept per
            // language rather than overwritten.
            Assert.Equal("Europe", europe.GetCaption(intLayer.Languages.GetByName("English")));

            // Reloading a language that is already loaded must leave it loaded.
            intLayer.ReLoadLanguage(german);
            Assert.True(intLayer.IsLanguageLoaded(german.Id));
        }

        [Fact]
        public void SavedListReadsBackTheChange()
        {
            var regions = new DataRegions();
            regions.LoadList(Catalogues.PathOf("Regions.xml"));
            regions.GetById(2).Caption = "Australia and Oceania";

            // SaveList returns the problems that stopped the save; an empty result here means the
            // file was written.
            Assert.Empty(regions.SaveList());

            var reread = new DataRegions();
            reread.LoadList(Catalogues.PathOf("Regions.xml"));
            Assert.Equal("Australia and Oceania", reread.GetById(2).Caption);
            // Region 1 still has both children after the reread, so the save writes the whole tree
            // and not only the changed caption.
            Assert.Equal(2, reread.GetById(1).ChildRegions.Count);
        }

        [Fact]
        public void ListWithNamesDifferingInCaseIsNotSaved()
        {
            var file = Catalogues.PathOf("Inspections.xml");
            var before = System.IO.File.ReadAllText(file);
            var inspections = new Inspections();
            inspections.LoadList(file);
            // The new name clashes with another inspection's name once letter case is ignored, so
            // the list must refuse to save.
            inspections.GetById(5).Name = "VISUAL_inspection";

            var errors = inspections.SaveList();

            Assert.Equal(2, errors.Count(x => x.Error == SavableErrorEnum.Duplicates));
            // The file text is compared whole: a refused save must leave the file untouched.
            Assert.Equal(before, System.IO.File.ReadAllText(file));
        }

        [Fact]
        public void InstrumentWhoseGroupIsGoneIsStillWritten()
        {
            var xml = XElement.Load(Catalogues.PathOf("Instruments.xml"));
            // The first instrument gets a GroupGuId that matches no group in the loaded data;
            // ToXml must still write that instrument.
            xml.Element("Instruments").Element("Instrument").Add(new XElement("GroupGuId", "6f1c0d52-0000-4000-8000-000000000001"));
            var instruments = new global::InterLayer.Instruments.Instruments();
            instruments.LoadFromXml(xml);

            var written = instruments.ToXml();

            Assert.Equal("MI_3325", written.Element("Instruments").Element("Instrument").Element("Name").Value);
        }

        [Fact]
        public void RegionMaskWiderThan32BitsReadsBack()
        {
            var instruments = new global::InterLayer.Instruments.Instruments();
            instruments.LoadFromXml(XElement.Load(Catalogues.PathOf("Instruments.xml")));
            // 1L << 40 is 1,099,511,627,776, which does not fit in an int, so a mask written or
            // parsed as 32 bits would not read back equal.
            instruments.Single().InRegions.Single().SetChildMaskValue(1L << 40);

            var reread = new global::InterLayer.Instruments.Instruments();
            reread.LoadFromXml(instruments.ToXml());

            Assert.Equal(1L << 40, reread.Single().InRegions.Single().ChildMaskValue);
        }

        [Fact]
        public void ItemsAddedUnderOneGroupNameShareTheGroup()
        {
            var attributes = new ReservedAttributes();
            // Both attributes are added under the group name Group, so they must land in one group
            // with Count 2 rather than two groups of one.
            attributes.Add(new ReservedAttribute(1, "First"), "Group");
            attributes.Add(new ReservedAttribute(2, "Second"), "Group");

            Assert.Equal(2, attributes.GenericNamedGroups.Single().Count);
        }

        [Fact]
        public void LockedLimitReadsBackItsSavedComparer()
        {
            var measurement = Catalogues.IntLayer.Measurements.GetById(12);
            // The limit is added to the shared catalogue measurement 12 with comparer >, so the
            // finally block clears ResultLimits again for other tests.
            measurement.ResultLimits.Add(new ResultLimitWithComparer(measurement.Results.Single(), new MeasurementResultLimit(1, "Limit"), ">"));
            try
            {
                // The holder is locked for update and its modified object's comparer is changed
                // from > to <; the round trip must keep < rather than fall back to the catalogue's
                // >.
                var holder = new InstrumentMeasurementHolder(measurement) { IsLockedForUpdate = true };
                holder.ModifiedHolderObject.ResultLimits.Single().Comparer = "<";

                var reread = InstrumentMeasurementHolder.FromXml(holder.ToXml(0, new SimpleRegions()), out _);

                Assert.Equal("<", reread.ModifiedHolderObject.ResultLimits.Single().Comparer);
            }
            finally
            {
                measurement.ResultLimits.Clear();
            }
        }

        [Fact]
        public void NonTranslatableLanguageReadsBackAsNonTranslatable()
        {
            // The language is built with its last flag false, and the round through ToXml with
            // Languages.c_element and then FromXml must still report it as not translatable.
            var language = new Language(7, "Latin", false, false) { LanguageCode = "la-VA", LanguagePackFolder = "la", Caption = "Latina" };

            var reread = Language.FromXml(language.ToXml(Languages.c_element));

            Assert.False(reread.IsTranslatable);
        }

        [Fact]
        public void ReservedWordTranslationsAreWrittenBack()
        {
            _ = Catalogues.Folder;
            var language = new Language(8, "Testish", false, true) { LanguageCode = "xx-XX", LanguagePackFolder = "xx", Caption = "Testish" };
            var words = new LanguageReservedWords();
            words.LoadList(Catalogues.PathOf("ReservedWords.xml"));
            words.GetById(1).AddCaptionTranslation(language, "Passed here");
            words.GetById(1).AddDescriptionTranslation(language, "The test passed");

            // SaveTranslatedLanguage writes this one language's translations; a fresh list then
            // loads the base file, and LoadTranslatedLanguage must bring back both the caption and
            // the description.
            Assert.True(words.SaveTranslatedLanguage(language));

            var reread = new LanguageReservedWords();
            reread.LoadList(Catalogues.PathOf("ReservedWords.xml"));
            Assert.True(reread.LoadTranslatedLanguage(language));
            Assert.Equal("Passed here", reread.GetById(1).GetCaptionTranslation(language));
            Assert.Equal("The test passed", reread.GetById(1).GetDescriptionTranslation(language));
        }

        [Fact]
        public void AreaGroupCaptionsAreTranslatedFromTheDataBase()
        {
            var german = Catalogues.IntLayer.Languages.GetByName("German");
            // The database gets a unique name in the temp folder, so runs cannot collide; the
            // finally block deletes it.
            var file = Path.Combine(Path.GetTempPath(), "InterLayerTests-" + Guid.NewGuid().ToString("N") + ".db");
            using (var db = new SqlLiteIxvoTro.SqlLiteIxvoTro(file, "", false, true, false))
            {
                db.ExecuteNonQuery("CREATE TABLE GeneralNamedGroups (GroupGuId TEXT, LangId INTEGER, GroupTypeId TEXT, Caption TEXT, Description TEXT)");
                db.ExecuteNonQuery("CREATE TABLE TableAreaGroups (Id INTEGER, LangId INTEGER, Caption TEXT, Description TEXT)");
                // Both rows share group g1 and the German language but differ in GroupTypeId, so
                // the area group must take the AreaGroup row, Bereiche, and not Ergebnisse.
                db.ExecuteNonQuery($"INSERT INTO GeneralNamedGroups VALUES ('g1', {german.Id}, 'AreaGroup', 'Bereiche', '')");
                db.ExecuteNonQuery($"INSERT INTO GeneralNamedGroups VALUES ('g1', {german.Id}, 'MeasurementResult', 'Ergebnisse', '')");
            }
            var areaGroups = new AreaGroups { GenericNamedGroups = new GenericNamedGroups<AreaGroup> { new GenericNamedGroup<AreaGroup>("g1") } };
            // The catalogues here are XML files, so the settings for a translation database are set for this case only.
            var dataBaseSettings = typeof(GeneralApplicationConfig).GetProperty(nameof(GeneralApplicationConfig.DataBaseAppConfig));
            // The current database settings are kept so the finally block can put them back on the
            // shared application configuration.
            var before = dataBaseSettings.GetValue(Layer.AppConfigInstance);
            dataBaseSettings.SetValue(Layer.AppConfigInstance, new DataBaseAppConfig { PasswordManaging = DataBaseAppConfig.DataBaseSchemaPasswordManaging.None });
            try
            {
                Assert.True(areaGroups.LoadTranslatedLanguageFromDataBase(german, file));
                Assert.Equal("Bereiche", areaGroups.GenericNamedGroups.Single().GetGroupCaption(german));
            }
            finally
            {
                dataBaseSettings.SetValue(Layer.AppConfigInstance, before);
                File.Delete(file);
            }
        }
    }
}
