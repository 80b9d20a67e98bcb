// Part of the FreeSql stand-in: runs the selects on MariaDB through MySqlConnector. The values a
// ToSql() text names as parameters are kept here until a query whose text holds them runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace FreeSql
{
    public class MySqlFreeSql : IFreeSql
    {
        private readonly string _connectionString;

        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        private int _parameterCount;

        public MySqlFreeSql(string connectionString)
        {
            _connectionString = connectionString;
        }

        public SelectQuery<T1> Select<T1>() where T1 : class
        {
            return new SelectQuery<T1>(this);
        }

        internal string AddParameter(object value)
        {
            lock (_parameters)
            {
                var name = "@p" + _parameterCount++;
                _parameters.Add(name, value);
                return name;
            }
        }

        /// <summary>
        /// Runs the select and fills one TReturn per row, each column into the property of its name.
        /// </summary>
        internal List<TReturn> Query<TReturn>(string sql)
        {
            using var connection = new MySqlConnection(_connectionString);
            connection.Open();
            using var command = new MySqlCommand(sql, connection);
            lock (_parameters)
            {
                foreach (var name in Regex.Matches(sql, @"@p\d+").Cast<Match>().Select(m => m.Value).Distinct())
                {
                    if (_parameters.TryGetValue(name, out var value))
                    {
                        command.Parameters.AddWithValue(name, value);
                        _parameters.Remove(name);
                    }
                }
            }

            var result = new List<TReturn>();
            using var reader = command.ExecuteReader();
            var properties = Enumerable.Range(0, reader.FieldCount).Select(i => typeof(TReturn).GetProperty(reader.GetName(i))).ToArray();
            while (reader.Read())
            {
                var item = Activator.CreateInstance<TReturn>();
                for (var i = 0; i < reader.FieldCount; i++)
                {
                    var property = properties[i];
                    if (property == null || reader.IsDBNull(i)) continue;
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    var value = reader.GetValue(i);
                    property.SetValue(item, type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type));
                }
                result.Add(item);
            }
            return result;
        }
    }
}
