using System;
using System.Linq;
using System.Text;

namespace IxvoTro.StructureTranslator.SqliteManipulator
{
    /// <summary>
    /// Klasa definirajuca atribut pravljenja baze
    /// </summary>
    public class ClassSqliteProperty
    {
        /// <summary>
        /// Da li se ovde samo salje inline komanda.. koristi se lokalno
        /// </summary>
        private bool isOnlyCommand;

        /// <summary>
        /// Naziv atributa na mestu gde se u istu ubacuje nova parcela
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Tip atributa na mestu gde se u istu ubacuje nova parcela
        /// </summary>
        public Type Type { get; set; }

        /// <summary>
        /// Da li imam custom tip koji nije primitivan i zaplanovan!!
        /// </summary>
        public string HandType { get; set; }

        /// <summary>
        /// da  li je to autonumb primary key
        /// </summary>
        public bool IsPrimaryAutoNumber { get; set; }

        /// <summary>
        /// Da li moze biti null za polje ?
        /// </summary>
        public bool IsNull { get; set; }


        /// <summary>
        /// Sql atribut kog konvertujem u komandu za bazu
        /// </summary>
        /// <param name="name">Naziv atributa na mestu gde se u istu ubacuje nova parcela</param>
        /// <param name="type">Tip atributa na mestu gde se u istu ubacuje nova parcela</param>
        /// <param name="isprimary">da  li je to autonumb primary key</param>
        /// <param name="isNull">Da li moze biti null za polje?</param>
        /// <param name="handType">custom typ za tip ukoliki ne postoji zaplanovan tip u razvojnom okruzenju</param>
        public ClassSqliteProperty(string name, Type type, bool isprimary = false, bool isNull = false, string handType = null)
        {
            this.Name = name;
            this.Type = type;
            this.IsPrimaryAutoNumber = isprimary;
            this.IsNull = isNull;
            this.HandType = handType;
        }

        /// <summary>
        /// Ovo je direktna komanda.. inline
        /// </summary>
        /// <param name="name">Komanda koja se direktno tretira (u celosti je samo dodaje prilikom konverzije)</param>
        public ClassSqliteProperty(string name)
        {
            // da dodajem samo izolovanu komandu koju dodajem na kraj !! to je komanda!!
            this.isOnlyCommand = true;
            this.Name = name;
        }



        /// <summary>
        /// Konvertuje u klasu koja se koristi za definisanje atributa Standardna klasa u Sqlite za kreiranje baze. Uzima sve pomenute klase, i zavisno od istih formira parcelu komande za pravljenje baze
        /// </summary>
        /// <returns>String prikaz ovog atributa u bazi</returns>
        public string ConvertToSqliteString()
        {
            // The builder is created before the inline check, so an inline command returns without
            // using it.
            StringBuilder Builder = new StringBuilder();

            // da li se ovde samo salje inline komanda.. samo posalji!!
            if (this.isOnlyCommand == true)
            {
                // An inline command is emitted verbatim, with no type or NOT NULL suffix, so it
                // can carry table-level clauses.
                return this.Name;
            }

            // dodaj kom name!! ostalo je stadardna klasa za cuvanje...
            Builder.Append(this.Name);

            // Primary key wins over HandType and Type; in SQLite an INTEGER PRIMARY KEY column is
            // the rowid alias and is numbered automatically when no value is given.
            if (this.IsPrimaryAutoNumber)
            {
                Builder.Append(" INTEGER PRIMARY KEY");
            }
            else if (this.HandType != null)
            {
                // da li je rucno zadati atribut tipa.. koji nije definisao kao primitivne i tip..
                Builder.Append(" " + this.HandType);
            }
            else
            {
                // opis integera
                if (this.Type == typeof(int))
                    Builder.Append(" INTEGER");

                // opis Stringa
                if (this.Type == typeof(string))
                    Builder.Append(" TEXT");

                // opis boola
                if (this.Type == typeof(bool))
                    Builder.Append(" BOOLEAN");
            }

            // NOT NULL is added for every non-inline column unless IsNull is set, including the
            // primary key, since IsNull defaults to false.
            if (!this.IsNull)
            {
                Builder.Append(" NOT NULL");
            }

            // finalni string za formirati komandu
            return Builder.ToString();
        }
    }
}
