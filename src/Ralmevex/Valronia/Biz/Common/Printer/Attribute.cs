/*
 * Holds a named setting that carries either one current value or a list of allowed values,
 * depending on which constructor built it.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    public class Attribute
    {
        private string name;
        private List<string> possibleValues;
        private string value;

        /// <summary>
        /// Leaves PossibleValues null.
        /// </summary>
        public Attribute(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
        /// <summary>
        /// Leaves Value null; the list reference is stored as given, so later changes to the
        /// caller's list show through here.
        /// </summary>
        public Attribute(string name, List<string> possibleValues)
        {
            this.name = name;
            this.possibleValues = possibleValues;
        } 
        
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public List<string> PossibleValues
        {
            get { return possibleValues; }
            set { possibleValues = value; }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
        /// <summary>
        /// Null fields concatenate as empty text, so Attribute("Color", "Red") gives "Color=Red"
        /// and Attribute("Color", null) gives "Color=".
        /// </summary>
        public override string ToString()
        {
            return name + "=" + value;
        }
    }
}
