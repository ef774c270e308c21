// Stand-in for the Dapper.Contrib package, which no registry serves here: [Table], [Key], and
// Insert, Update and Delete on IDbConnection, writing SQL from the entity's public read-write
// properties of simple types; Dapper runs it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Dapper.Contrib.Extensions
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string tableName)
        {
            Name = tableName;
        }

        public string Name { get; }
    }

    /// <summary>
    /// The key the database generates: left out of INSERT, and the row an UPDATE or DELETE finds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute
    {
    }

    public static class SqlMapperExtensions
    {
        /// <summary>
        /// Inserts the entity and returns the id the database gave it.
        /// </summary>
        public static long Insert<T>(this IDbConnection connection, T entity) where T : class
        {
            var columns = Columns(typeof(T)).Where(p => p != Key(typeof(T))).Select(p => p.Name).ToList();
            var sql = $"INSERT INTO {Table(typeof(T))} ({string.Join(",", columns)}) VALUES ({string.Join(",", columns.Select(c => "@" + c))}); SELECT last_insert_rowid();";
            return connection.ExecuteScalar<long>(sql, entity);
        }

        /// <summary>
        /// Writes every column of the row with the entity's key; false when no row has it.
        /// </summary>
        public static bool Update<T>(this IDbConnection connection, T entity) where T : class
        {
            var key = Key(typeof(T));
            var sets = Columns(typeof(T)).Where(p => p != key).Select(p => p.Name + " = @" + p.Name);
            return connection.Execute($"UPDATE {Table(typeof(T))} SET {string.Join(", ", sets)} WHERE {key.Name} = @{key.Name}", entity) > 0;
        }

        public static bool Delete<T>(this IDbConnection connection, T entity) where T : class
        {
            var key = Key(typeof(T));
            return connection.Execute($"DELETE FROM {Table(typeof(T))} WHERE {key.Name} = @{key.Name}", entity) > 0;
        }

        static string Table(Type type) => type.GetCustomAttribute<TableAttribute>()?.Name ?? type.Name + "s";

        static PropertyInfo Key(Type type) =>
            Columns(type).FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute))) ?? throw new InvalidOperationException(type.Name + " has no [Key] property");

        static IEnumerable<PropertyInfo> Columns(Type type) =>
            type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && IsSimple(p.PropertyType));

        static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(byte[]);
        }
    }
}
