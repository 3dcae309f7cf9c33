// Stand-in for an EF4 PostgreSQL provider's SQL generation: turns the command trees that the
// bookstore's jobs send (queries and inserts) into PostgreSQL SQL, every value a parameter.
using System;
using System.Collections.Generic;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using System.Linq;
using Npgsql;

namespace PostgreSQL.EF4
{
    class SqlGenerator
    {
        // A SELECT under construction; Row is what its variable stands for: a table alias or,
        // for a join, the aliases of its inputs by variable name.
        class Query
        {
            public string From, Columns, OrderBy, Limit;
            public List<string> Where = new List<string>();
            public object Row;

            public bool Selects => Columns != null || OrderBy != null || Limit != null;

            public override string ToString() => "SELECT " + (Columns ?? Row + ".*") + " FROM " + From +
                (Where.Count > 0 ? " WHERE " + string.Join(" AND ", Where) : "") +
                (OrderBy != null ? " ORDER BY " + OrderBy : "") + (Limit != null ? " LIMIT " + Limit : "");
        }

        readonly NpgsqlCommand command = new NpgsqlCommand();
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        internal static NpgsqlCommand Generate(DbCommandTree tree)
        {
            var generator = new SqlGenerator();
            var command = generator.command;
            foreach (var parameter in tree.Parameters)
                command.Parameters.Add(new NpgsqlParameter { ParameterName = parameter.Key });
            if (tree is DbQueryCommandTree query)
                command.CommandText = generator.Compile(query.Query, null).ToString();
            else
                command.CommandText = generator.Insert((DbInsertCommandTree)tree);
            return command;
        }

        string Insert(DbInsertCommandTree tree)
        {
            var target = Quote(tree.Target.VariableName);
            variables[tree.Target.VariableName] = target;
            var clauses = tree.SetClauses.Cast<DbSetClause>().ToList();
            var sql = "INSERT INTO " + Quote(((DbScanExpression)tree.Target.Expression).Target.Name) + " AS " + target +
                " (" + string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name))) +
                ") VALUES (" + string.Join(", ", clauses.Select(c => Scalar(c.Value))) + ")";
            return tree.Returning == null ? sql : sql + " RETURNING " + Columns(tree.Returning);
        }

        Query Compile(DbExpression expression, string name)
        {
            Query query;
            switch (expression.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    var alias = Quote(name);
                    return new Query { From = Quote(((DbScanExpression)expression).Target.Name) + " AS " + alias, Row = alias };
                case DbExpressionKind.InnerJoin:
                    var join = (DbJoinExpression)expression;
                    var left = Input(join.Left, q => q.Selects || q.Where.Count > 0);
                    var right = Input(join.Right, q => q.Selects || q.Where.Count > 0);
                    return new Query
                    {
                        From = left.From + " INNER JOIN " + right.From + " ON " + Scalar(join.JoinCondition),
                        Row = new Dictionary<string, object> { { join.Left.VariableName, left.Row }, { join.Right.VariableName, right.Row } }
                    };
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)expression;
                    query = Input(filter.Input, q => q.Selects);
                    query.Where.Add(Scalar(filter.Predicate));
                    return query;
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)expression;
                    query = Input(project.Input, q => q.Columns != null);
                    query.Columns = Columns(project.Projection);
                    return query;
                case DbExpressionKind.Sort:
                    var sort = (DbSortExpression)expression;
                    query = Input(sort.Input, q => q.Selects);
                    query.OrderBy = string.Join(", ", sort.SortOrder.Select(k => Scalar(k.Expression) + (k.Ascending ? "" : " DESC")));
                    return query;
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)expression;
                    query = Compile(limit.Argument, name);
                    query.Limit = Scalar(limit.Limit);
                    return query;
            }
            // Other kinds, such as outer joins, grouping, Skip or Distinct, are rejected, where a
            // full provider translates the whole expression language.
            throw new NotSupportedException(expression.ExpressionKind.ToString());
        }

        // Compiles a bound input; one that cannot take the caller's clauses becomes a subquery.
        Query Input(DbExpressionBinding binding, Func<Query, bool> closed)
        {
            var query = Compile(binding.Expression, binding.VariableName);
            if (closed(query))
            {
                var alias = Quote(binding.VariableName);
                query = new Query { From = "(" + query + ") AS " + alias, Row = alias };
            }
            variables[binding.VariableName] = query.Row;
            return query;
        }

        string Columns(DbExpression row)
        {
            var members = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", ((DbNewInstanceExpression)row).Arguments.Select((a, i) => Scalar(a) + " AS " + Quote(members[i].Name)));
        }

        string Scalar(DbExpression expression)
        {
            switch (expression.ExpressionKind)
            {
                case DbExpressionKind.Property:
                case DbExpressionKind.VariableReference:
                    return (string)Resolve(expression);
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)expression).ParameterName;
                case DbExpressionKind.Constant:
                    var parameter = command.Parameters.AddWithValue("c" + command.Parameters.Count, ((DbConstantExpression)expression).Value);
                    return "@" + parameter.ParameterName;
                case DbExpressionKind.Equals:
                    return Binary((DbBinaryExpression)expression, " = ");
                case DbExpressionKind.And:
                    return Binary((DbBinaryExpression)expression, " AND ");
                case DbExpressionKind.Not:
                    return "(NOT " + Scalar(((DbNotExpression)expression).Argument) + ")";
                case DbExpressionKind.IsEmpty:
                    return "(NOT EXISTS (" + Compile(((DbIsEmptyExpression)expression).Argument, null) + "))";
                case DbExpressionKind.Function:
                    var function = (DbFunctionExpression)expression;
                    if (function.Function.NamespaceName == "Edm" && function.Function.Name == "Concat")
                        return "(" + Scalar(function.Arguments[0]) + " || " + Scalar(function.Arguments[1]) + ")";
                    // Edm.Concat is the only function supported; any other canonical or store
                    // function falls through to the throw.
                    break;
            }
            throw new NotSupportedException(expression.ExpressionKind.ToString());
        }

        string Binary(DbBinaryExpression expression, string op) => "(" + Scalar(expression.Left) + op + Scalar(expression.Right) + ")";

        // A variable or a member of it: a nested row, or the SQL of a column.
        object Resolve(DbExpression expression)
        {
            if (expression is DbVariableReferenceExpression variable)
                return variables[variable.VariableName];
            var property = (DbPropertyExpression)expression;
            var instance = Resolve(property.Instance);
            return instance is Dictionary<string, object> row ? row[property.Property.Name] : instance + "." + Quote(property.Property.Name);
        }

        static string Quote(string name) => "\"" + name + "\"";
    }
}
