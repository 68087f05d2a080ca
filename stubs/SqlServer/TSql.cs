// Part of the SQL Server stand-in (see Program.cs): turns the T-SQL that the project and EF6's
// SQL Server provider send into PostgreSQL. The forms it rewrites are listed in Program.cs.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

class Statement
{
    public string Sql;
    public List<string> Parameters = new();   // @names in the order of $1, $2, ...
    public string Procedure;                  // a batch that only names a stored procedure
}

static class TSql
{
    static readonly Regex EfInsert = new(
        @"^\s*(INSERT\b.*?)\s+SELECT\s+(.*?)\s+FROM\s+\S+(?:\s+AS\s+\S+)?\s+WHERE\s+@@ROWCOUNT\s*>\s*0\s+AND\s+.*scope_identity\(\)\s*;?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);
    static readonly Regex ProcedureOnly = new(@"^\s*(?:exec(?:ute)?\s+)?((?:\[?dbo\]?\.)?\[?(\w+)\]?)\s*;?\s*$", RegexOptions.IgnoreCase);
    static readonly HashSet<string> Keywords = new(StringComparer.OrdinalIgnoreCase)
        { "select", "insert", "update", "delete", "begin", "commit", "rollback", "set", "declare", "with", "values" };

    public static List<Statement> Translate(string sql)
    {
        var only = ProcedureOnly.Match(sql);
        if (only.Success && !Keywords.Contains(only.Groups[2].Value))
            return new List<Statement> { new Statement { Procedure = only.Groups[2].Value } };

        var m = EfInsert.Match(sql);
        if (m.Success)
        {
            // EF reads the generated values by their names, as the model spells them
            var columns = m.Groups[2].Value.Split(',').Select(c => Regex.Match(c, @"\[([^\]]+)\]").Groups[1].Value);
            sql = m.Groups[1].Value + " RETURNING " + string.Join(", ", columns.Select(c => "[" + c + "] AS \"" + c + "\""));
        }

        var result = new List<Statement>();
        foreach (var part in Split(Tokenize(sql)))
        {
            var s = Rewrite(part);
            if (s.Sql.Trim().Length > 0) result.Add(s);
        }
        return result;
    }

    enum Kind { Space, Comment, String, Ident, Param, Word, Number, Punct }
    record Token(Kind Kind, string Text);

    static List<Token> Tokenize(string sql)
    {
        var tokens = new List<Token>();
        int i = 0;
        while (i < sql.Length)
        {
            char c = sql[i];
            int start = i;
            if (char.IsWhiteSpace(c))
            {
                while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                tokens.Add(new Token(Kind.Space, sql[start..i]));
            }
            else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                while (i < sql.Length && sql[i] != '\n') i++;
                tokens.Add(new Token(Kind.Comment, sql[start..i]));
            }
            else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
            {
                int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? sql.Length : end + 2;
                tokens.Add(new Token(Kind.Comment, sql[start..i]));
            }
            else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\''))
            {
                if (c != '\'') i++;
                int s = i++;
                while (i < sql.Length)
                {
                    if (sql[i] == '\'' && i + 1 < sql.Length && sql[i + 1] == '\'') i += 2;
                    else if (sql[i] == '\'') { i++; break; }
                    else i++;
                }
                tokens.Add(new Token(Kind.String, sql[s..i]));
            }
            else if (c == '[')
            {
                // SQL Server's names are not case-sensitive: PostgreSQL's unquoted ones are lower case.
                var name = new StringBuilder();
                for (i++; i < sql.Length; i++)
                {
                    if (sql[i] == ']' && i + 1 < sql.Length && sql[i + 1] == ']') { name.Append(']'); i++; }
                    else if (sql[i] == ']') { i++; break; }
                    else name.Append(sql[i]);
                }
                tokens.Add(new Token(Kind.Ident, "\"" + name.ToString().ToLowerInvariant().Replace("\"", "\"\"") + "\""));
            }
            else if (c == '"')
            {
                int end = sql.IndexOf('"', i + 1);
                i = end < 0 ? sql.Length : end + 1;
                // Names in double quotes keep their case, unlike bracketed ones, so PostgreSQL
                // only matches them to lower-case columns when they are written in lower case. SQL
                // Server compares them under the database's collation, so with a case-insensitive
                // collation they match in any case.
                tokens.Add(new Token(Kind.Ident, sql[start..i]));
            }
            else if (c == '@')
            {
                i++;
                if (i < sql.Length && sql[i] == '@') i++;
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_')) i++;
                tokens.Add(new Token(Kind.Param, sql[start..i]));
            }
            else if (char.IsLetter(c) || c == '_' || c == '#')
            {
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$')) i++;
                tokens.Add(new Token(Kind.Word, sql[start..i]));
            }
            else if (char.IsDigit(c))
            {
                while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                tokens.Add(new Token(Kind.Number, sql[start..i]));
            }
            else
            {
                i++;
                if (i < sql.Length && ((c == '<' && (sql[i] == '>' || sql[i] == '=')) || (c == '>' && sql[i] == '=') || (c == '!' && sql[i] == '=')))
                    i++;
                tokens.Add(new Token(Kind.Punct, sql[start..i]));
            }
        }
        return tokens;
    }

    static IEnumerable<List<Token>> Split(List<Token> tokens)
    {
        var part = new List<Token>();
        int depth = 0;
        foreach (var t in tokens)
        {
            if (t.Kind == Kind.Punct && t.Text == "(") depth++;
            if (t.Kind == Kind.Punct && t.Text == ")") depth--;
            if (t.Kind == Kind.Punct && t.Text == ";" && depth == 0) { yield return part; part = new List<Token>(); continue; }
            part.Add(t);
        }
        yield return part;
    }

    static bool Is(Token t, string word) => t.Kind == Kind.Word && t.Text.Equals(word, StringComparison.OrdinalIgnoreCase);

    static Statement Rewrite(List<Token> tokens)
    {
        var st = new Statement();
        var code = tokens.Where(t => t.Kind != Kind.Comment).ToList();
        var output = new List<string>();
        var limits = new List<(int depth, string count)>();
        int depth = 0;

        for (int i = 0; i < code.Count; i++)
        {
            var t = code[i];
            Token Next(int k = 1) { int j = i; while (k > 0 && ++j < code.Count) if (code[j].Kind != Kind.Space) k--; return j < code.Count ? code[j] : null; }
            int NextIndex() { int j = i + 1; while (j < code.Count && code[j].Kind == Kind.Space) j++; return j; }

            if (t.Kind == Kind.Punct && t.Text == "(") depth++;
            if (t.Kind == Kind.Punct && t.Text == ")")
            {
                foreach (var l in limits.Where(l => l.depth == depth).ToList()) { output.Add(" LIMIT " + l.count); limits.Remove(l); }
                depth--;
            }

            if (t.Kind == Kind.Param && !t.Text.StartsWith("@@"))
            {
                // Every @name that is not an @@ name becomes a positional $n. This includes a name
                // that a DECLARE in the same batch makes a local variable, which SQL Server would
                // read as that variable.
                int n = st.Parameters.FindIndex(p => p.Equals(t.Text, StringComparison.OrdinalIgnoreCase));
                if (n < 0) { st.Parameters.Add(t.Text); n = st.Parameters.Count - 1; }
                output.Add("$" + (n + 1));
            }
            else if ((t.Kind == Kind.Word || t.Kind == Kind.Ident) && (t.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) || t.Text == "\"dbo\"") && Next()?.Text == ".")
            {
                i = NextIndex();   // drop the schema and its dot
            }
            else if (Is(t, "getdate") && Next()?.Text == "(")
            {
                // PostgreSQL's localtimestamp is the start time of the current transaction, so
                // every call inside one transaction sees the same value. SQL Server's GETDATE
                // gives the current time when the statement runs.
                output.Add("localtimestamp");
                i = NextIndex(); i++;
                while (i < code.Count && code[i].Text != ")") i++;
            }
            else if (Is(t, "isnull")) output.Add("coalesce");
            else if (Is(t, "like")) output.Add("ilike");   // the collation is case-insensitive
            else if (Is(t, "datediff") && Next()?.Text == "(" && Next(2)?.Kind == Kind.Word)
            {
                output.Add("datediff('" + Next(2).Text.ToLowerInvariant() + "'");   // the unit as text
                i = NextIndex(); i = NextIndex(); depth++;
            }
            else if (Is(t, "len") && Next()?.Text == "(") output.Add("length");
            else if (Is(t, "scope_identity")) output.Add("lastval");
            else if (Is(t, "TOP"))
            {
                var n = Next();
                if (n.Text == "(") { limits.Add((depth, Next(2).Text)); i = NextIndex(); i = Array.FindIndex(code.ToArray(), i, x => x.Text == ")"); }
                else { limits.Add((depth, n.Text)); i = NextIndex(); }
            }
            else if ((Is(t, "INSERT") && !Is(Next(), "INTO")) || (Is(t, "DELETE") && !Is(Next(), "FROM")))
            {
                output.Add(t.Text + (Is(t, "INSERT") ? " INTO" : " FROM"));
            }
            else output.Add(t.Text);
        }
        foreach (var l in limits) output.Add(" LIMIT " + l.count);
        st.Sql = string.Concat(output);
        return st;
    }
}
