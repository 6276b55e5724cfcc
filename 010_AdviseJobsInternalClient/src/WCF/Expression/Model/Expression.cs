namespace WCF.Expression.Model
{
    /// <summary>
    /// A filter sent to the job service: compares the named job column with a value.
    /// </summary>
    public class Expression
    {
        /// <summary>
        /// Name of the column the filter reads.
        /// </summary>
        public string Property { get; set; }

        public ExpressionOperator Operator { get; set; }

        public string Value { get; set; }
    }

    public enum ExpressionOperator
    {
        Equal,
        NotEqual,
        Contains
    }

    /// <summary>
    /// One ordering of a result: the named column, ascending unless Descending is set.
    /// </summary>
    public class SortExpression
    {
        public string Property { get; set; }

        public bool Descending { get; set; }
    }
}
