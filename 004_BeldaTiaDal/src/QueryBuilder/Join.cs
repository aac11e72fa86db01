/*
 * Describes one join of a query: the table to join, the two columns it is joined on, the join
 * type, an optional alias and any extra constraints. AddConstraint returns the same instance, so
 * constraints can be chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class Join
    {
        public class JoinConstraint
        {
            public ConstraintType Type;
            public string FromColumn;
            public string ToColumn;
            public Comparison Comparison;
        }

        /// <summary>
        /// Alias defaults to the empty string rather than null. AdditionalConditions starts as an
        /// empty list, so AddConstraint can append without a null check.
        /// </summary>
        public Join(string fromTable, string from, string to, JoinType joinType)
        {
           
            FromTable = fromTable;
            FromColumn = from;
            ToColumn = to;
            Type = joinType;
            Alias = string.Empty;
            AdditionalConditions = new List<JoinConstraint>();
        }

        public Join(string fromTable, string tableAlias, string from, string to, JoinType joinType)
        {
            FromTable = fromTable;
            FromColumn = from;
            ToColumn = to;
            Type = joinType;
            Alias = tableAlias;
            AdditionalConditions = new List<JoinConstraint>();
        }


        /// <summary>
        /// Parenthesis constraint types and the Between, Like, NotLike, InSet and NotInSet
        /// comparisons are dropped without error. Only plain column-to-column comparisons ever
        /// reach AdditionalConditions.
        /// </summary>
        public Join AddConstraint(ConstraintType type, string from, Comparison comparison, string to)
        {
            if (type == ConstraintType.AndParenthesis
                || type == ConstraintType.OrParenthesis
                || type == ConstraintType.CloseParenthesis
                || comparison == Comparison.Between
                || comparison == Comparison.Like
                || comparison == Comparison.NotLike
                || comparison == Comparison.InSet
                || comparison == Comparison.NotInSet)
            {
                return this;
            }

            AdditionalConditions.Add(new JoinConstraint()
            {
                Type = type,
                FromColumn = from,
                ToColumn = to,
                Comparison = comparison
            });

            return this;
        }

        public string FromColumn { get; set; }

        public string FromTable { get; set; }

        public string ToColumn { get; set; }

        public List<JoinConstraint> AdditionalConditions { get; set; }

        public JoinType Type { get; set; }

        public string Alias { get; set; }
    }
}
