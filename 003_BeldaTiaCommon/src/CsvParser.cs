/*
 * Turns a CSV file into objects of a given type by reflection. The first line is a header whose
 * column names choose public instance fields, and each later line becomes one new instance filled
 * by column position. Lines come from a pluggable reader; the default reader reads a file from
 * disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace BeldaTia.Common
{
    [Serializable]
    public class CsvParserException : Exception
    {
        public CsvParserException(string message)
            : base(message)
        {
        }
    }

    public class FileLinesReader : LinesReader
    {
        #region Methods

        public IEnumerable<string> ReadLines(string filePath)
        {
            // Reads the whole file at once; a missing path becomes a CsvParserException that
            // carries the path.
            if (System.IO.File.Exists(filePath))
                return System.IO.File.ReadAllLines(filePath);            
            else
                throw new CsvParserException(string.Format("file not found: {0}", filePath));
        }

        #endregion
    }

    #region CsvSerializer

    public class CsvSerializer
    {
        #region Fields

        private LinesReader reader;

        #endregion

        #region Constructors

        public CsvSerializer()
        {
            this.reader = new FileLinesReader();
        }

        public CsvSerializer(LinesReader newReader)
        {
            this.reader = newReader;
        }

        #endregion

        #region Methods

        public IEnumerable<T> DeserializeFile<T>(string filePath)
        {
            var list = new List<T>();
            var lines = reader.ReadLines(filePath);
            // An empty line sequence fails here, since ElementAt(0) has no header to read.
            var fieldOrderDictionary = GetFieldOrderDictionary(lines.ElementAt(0), typeof(T));

            for (int i = 1; i < lines.Count(); ++i)
                list.Add((T)DeserializeObject(lines.ElementAt(i), fieldOrderDictionary, typeof(T)));

            return list;
        }

        private Dictionary<int, FieldInfo> GetFieldOrderDictionary(string headerLine, Type type)
        {
            var result = new Dictionary<int, FieldInfo>();
            var columns = headerLine.Split(',');
            var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty).ToDictionary(x => x.Name, x => x);

            // Quotes are stripped, so the header "Name",Age maps column 0 to field Name and column
            // 1 to field Age; a name with no matching field throws KeyNotFoundException.
            for (int i = 0; i < columns.Length; ++i)
                result[i] = fields[columns[i].Replace("\"", "")];

            return result;
        }

        private string[] ParseCsvRow(string row)
        {
            var parsedRow = new List<string>();
            // A value is either quoted text with no inner quotes or a run of non-comma characters;
            // empty cells give an empty value, so later values keep their positions.
            var matches = Regex.Matches(row, "(?<=^|,)(?:(?:\"(?<m>[^\"]*)\")|(?<m>[^,]*))");

            // Each match's text keeps its surrounding quotes, so the row 1,"x", yields 1, "x" with
            // its quotes, and an empty value; the quotes are removed in DeserializeObject.
            foreach (var m in matches)
                parsedRow.Add(m.ToString());

            return parsedRow.ToArray();
        }

        private object DeserializeObject(
            string csvLine,
            Dictionary<int, FieldInfo> fieldOrderDictionary,
            Type type)
        {
            // T needs a public parameterless constructor. A row with more values than header
            // columns fails on the dictionary lookup, and a row with fewer values leaves the later
            // fields at their defaults.
            var instance = Activator.CreateInstance(type);
            var fields = ParseCsvRow(csvLine);

            for (int i = 0; i < fields.Count(); ++i)
                fieldOrderDictionary[i].SetValue(instance, Convert.ChangeType(fields[i].Replace("\"", ""), fieldOrderDictionary[i].FieldType));

            return instance;
        }

        #endregion
    }

    #endregion
}
