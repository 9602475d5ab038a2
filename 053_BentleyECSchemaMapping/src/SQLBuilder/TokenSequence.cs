using System;
using System.Collections.Generic;
using System.Text;
using Bentley.EC.DBStructure;

namespace Bentley.EC.SchemaMapping.SQLBuilder
{
	/// <summary>
	/// Comparison of a property with values.
	/// </summary>
	public enum ValueComparisonOperation
	{
		Equals,
		In,
		NotIn,
		Like,
		GE,
		LE,
		GT,
		LT,
		IsNull,
		IsNotNull
	}

	/// <summary>
	/// Quoting and syntax of the target database; ANSI unless set otherwise.
	/// </summary>
	public class DBOptions
	{
		public DBOptions()
		{
			LeftAsQuote = "\"";
			RightAsQuote = "\"";
			ParameterPrefix = "?";
			UseAsKeyword = true;
		}

		public bool EncloseJoinsWithParentheses { get; set; }
		public string LeftAsQuote { get; set; }
		public string RightAsQuote { get; set; }
		public string ParameterPrefix { get; set; }
		public bool UseAsKeyword { get; set; }

		public string Quote(string name)
		{
			return LeftAsQuote + name + RightAsQuote;
		}
	}

	/// <summary>
	/// Gives the SQL column for a property name, and the column's type to convert values to (or null).
	/// </summary>
	[CLSCompliant(false)]
	public delegate string PropertyResolver(string propertyName, out ColumnType columnType);

	/// <summary>
	/// Turns a where criterion the where-clause builder does not know into tokens.
	/// </summary>
	[CLSCompliant(false)]
	public delegate TokenSequence ModifyWhereClause(Bentley.EC.Persistence.Query.WhereCriterion whereCriterion, Bentley.EC.Persistence.Query.ECQuery ecQuery);

	/// <summary>
	/// A where clause as tokens: property references, operators, brackets and values. Rendered to
	/// SQL text with '?' for each value, the values added to a parameter list.
	/// </summary>
	[CLSCompliant(false)]
	public class TokenSequence
	{
		private enum Kind { Text, Property, Operator, Values }

		private struct Token
		{
			public Kind Kind;
			public string Text;
			public ValueComparisonOperation Operation;
			public List<object> Values;
		}

		private readonly List<Token> m_tokens = new List<Token>();

		public int Length
		{
			get { return m_tokens.Count; }
		}

		public void AppendOpenBracket()
		{
			m_tokens.Add(new Token { Kind = Kind.Text, Text = "(" });
		}

		public void AppendCloseBracket()
		{
			m_tokens.Add(new Token { Kind = Kind.Text, Text = ")" });
		}

		/// <summary>
		/// "AND", "OR", " OR " and the query's "_AND_", "_OR_" all give the SQL keyword.
		/// </summary>
		public void AppendLogicalOperator(string logicalOperator)
		{
			m_tokens.Add(new Token { Kind = Kind.Text, Text = " " + logicalOperator.Trim(' ', '_').ToUpperInvariant() + " " });
		}

		public void AppendPropertyReference(string propertyName)
		{
			m_tokens.Add(new Token { Kind = Kind.Property, Text = propertyName });
		}

		public void AppendRelationalOperator(ValueComparisonOperation operation)
		{
			m_tokens.Add(new Token { Kind = Kind.Operator, Operation = operation });
		}

		public void AppendValuesList(List<object> values)
		{
			m_tokens.Add(new Token { Kind = Kind.Values, Values = values });
		}

		public void AppendSequence(TokenSequence sequence)
		{
			m_tokens.AddRange(sequence.m_tokens);
		}

		/// <summary>
		/// SQL text of the sequence. Values are converted to the type of the column last referenced.
		/// </summary>
		public string ToSQL(PropertyResolver resolver, List<object> parameters)
		{
			StringBuilder sql = new StringBuilder();
			ColumnType columnType = null;
			ValueComparisonOperation operation = ValueComparisonOperation.Equals;
			foreach (Token token in m_tokens)
			{
				switch (token.Kind)
				{
					case Kind.Text:
						sql.Append(token.Text);
						break;
					case Kind.Property:
						sql.Append(resolver(token.Text, out columnType));
						break;
					case Kind.Operator:
						operation = token.Operation;
						if (operation == ValueComparisonOperation.IsNull)
							sql.Append(" IS NULL");
						else if (operation == ValueComparisonOperation.IsNotNull)
							sql.Append(" IS NOT NULL");
						break;
					case Kind.Values:
						AppendValues(sql, operation, token.Values, columnType, parameters);
						break;
				}
			}
			return sql.ToString();
		}

		private static void AppendValues(StringBuilder sql, ValueComparisonOperation operation, List<object> values, ColumnType columnType, List<object> parameters)
		{
			bool isList = operation == ValueComparisonOperation.In || operation == ValueComparisonOperation.NotIn || (operation == ValueComparisonOperation.Equals && values.Count > 1);
			if (isList)
				sql.Append(operation == ValueComparisonOperation.NotIn ? " NOT IN (" : " IN (");
			else
				sql.Append(OperatorText(operation));
			for (int i = 0; i < values.Count; i++)
			{
				sql.Append(i == 0 ? "?" : ", ?");
				parameters.Add(columnType == null ? values[i] : columnType.ConvertValue(values[i]));
			}
			if (isList)
				sql.Append(")");
		}

		private static string OperatorText(ValueComparisonOperation operation)
		{
			switch (operation)
			{
				case ValueComparisonOperation.Like: return " LIKE ";
				case ValueComparisonOperation.GE: return " >= ";
				case ValueComparisonOperation.LE: return " <= ";
				case ValueComparisonOperation.GT: return " > ";
				case ValueComparisonOperation.LT: return " < ";
				default: return " = ";
			}
		}
	}
}
