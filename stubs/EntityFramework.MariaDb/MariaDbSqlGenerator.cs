// Stands in for the SQL generation of an EF6 MySQL provider: MariaDB SQL for the command trees of an insert (the
// generated key read back), an update, a delete and a key lookup (DbSet.Find), with the values as parameters.
using System;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using MySqlConnector;

namespace EntityFramework.MariaDb
{
    internal class MariaDbSqlGenerator
    {
        private readonly MySqlCommand command;

        // The variable of the table that an insert, update or delete writes: its columns are named bare.
        private string dmlTarget;

        public MariaDbSqlGenerator(MySqlCommand command)
        {
            this.command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            foreach (var parameter in tree.Parameters)
                command.Parameters.Add(new MySqlParameter { ParameterName = parameter.Key });

            // Only queries, inserts, deletes and updates that read nothing back get SQL here; an
            // update with a Returning clause and every other tree kind throw
            // NotSupportedException, whereas a full EF6 provider writes SQL for them.
            switch (tree)
            {
                case DbQueryCommandTree query:
                    return Select(query.Query);
                case DbInsertCommandTree insert:
                    return Insert(insert);
                case DbUpdateCommandTree update when update.Returning == null:
                    dmlTarget = update.Target.VariableName;
                    return $"UPDATE {Table(update.Target)} SET {string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Scalar(c.Property) + " = " + Scalar(c.Value)))} WHERE {Scalar(update.Predicate)}";
                case DbDeleteCommandTree delete:
                    dmlTarget = delete.Target.VariableName;
                    return $"DELETE FROM {Table(delete.Target)} WHERE {Scalar(delete.Predicate)}";
                default:
                    throw new NotSupportedException("The MariaDB provider writes no SQL for a " + tree.CommandTreeKind + " command tree of this form.");
            }
        }

        private string Insert(DbInsertCommandTree insert)
        {
            dmlTarget = insert.Target.VariableName;
            var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
            var sql = $"INSERT INTO {Table(insert.Target)} ({string.Join(", ", clauses.Select(c => Scalar(c.Property)))}) VALUES ({string.Join(", ", clauses.Select(c => Scalar(c.Value)))})";
            if (insert.Returning == null)
                return sql;

            // The row just inserted, by its key: a key column the insert set has its value, the AUTO_INCREMENT one the
            // value the server generated.
            var key = ((DbScanExpression)insert.Target.Expression).Target.ElementType.KeyMembers.Select(member =>
            {
                var clause = clauses.FirstOrDefault(c => ((DbPropertyExpression)c.Property).Property.Name == member.Name);
                return Quote(member.Name) + " = " + (clause == null ? "LAST_INSERT_ID()" : Scalar(clause.Value));
            });
            return sql + $";\nSELECT {Columns((DbNewInstanceExpression)insert.Returning)} FROM {Table(insert.Target)} WHERE {string.Join(" AND ", key)}";
        }

        private string Select(DbExpression expression)
        {
            // Queries are limited to a table scan, a filter, a row projection and a limit over
            // these; joins, sorting, grouping and any other shape throw, where a full provider
            // translates them.
            switch (expression)
            {
                case DbScanExpression scan:
                    return "SELECT * FROM " + Table(scan);
                case DbFilterExpression filter:
                    return $"SELECT * FROM {From(filter.Input)} WHERE {Scalar(filter.Predicate)}";
                case DbProjectExpression project when project.Projection is DbNewInstanceExpression row:
                    return $"SELECT {Columns(row)} FROM {From(project.Input)}";
                case DbLimitExpression limit:
                    return $"SELECT * FROM ({Select(limit.Argument)}) AS `Limit` LIMIT {Scalar(limit.Limit)}";
                default:
                    throw new NotSupportedException("The MariaDB provider writes no SQL for a query of " + expression.ExpressionKind);
            }
        }

        private string From(DbExpressionBinding input)
        {
            var scan = input.Expression as DbScanExpression;
            return (scan != null ? Table(scan) : "(" + Select(input.Expression) + ")") + " AS " + Quote(input.VariableName);
        }

        private string Columns(DbNewInstanceExpression row)
        {
            var names = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", row.Arguments.Select((argument, i) => Scalar(argument) + " AS " + Quote(names[i].Name)));
        }

        /// <summary>
        /// Only property references, constants, nulls, parameters, equality and AND are translated;
        /// other comparisons, OR, NOT, null tests, functions and arithmetic all throw, unlike a
        /// full provider, which writes SQL for each.
        /// </summary>
        private string Scalar(DbExpression expression)
        {
            switch (expression)
            {
                case DbPropertyExpression property:
                    var variable = property.Instance as DbVariableReferenceExpression;
                    return variable == null || variable.VariableName == dmlTarget
                        ? Quote(property.Property.Name)
                        : Quote(variable.VariableName) + "." + Quote(property.Property.Name);
                case DbConstantExpression constant:
                    var name = "c" + command.Parameters.Count;
                    command.Parameters.Add(new MySqlParameter(name, constant.Value));
                    return "@" + name;
                case DbNullExpression _:
                    return "NULL";
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbComparisonExpression equals when equals.ExpressionKind == DbExpressionKind.Equals:
                    return $"({Scalar(equals.Left)} = {Scalar(equals.Right)})";
                case DbAndExpression and:
                    return $"({Scalar(and.Left)} AND {Scalar(and.Right)})";
                default:
                    throw new NotSupportedException("The MariaDB provider writes no SQL for " + expression.ExpressionKind);
            }
        }

        private static string Table(DbExpressionBinding target)
        {
            return Table((DbScanExpression)target.Expression);
        }

        private static string Table(DbScanExpression scan)
        {
            return Quote(scan.Target.Table ?? scan.Target.Name);
        }

        private static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }
    }
}
