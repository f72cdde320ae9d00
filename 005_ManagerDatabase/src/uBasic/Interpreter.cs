/*
 * Executes a formula script in two passes. First, load splits the text into stored lines,
 * tokenizes each one, and maps line numbers and labels to indices in that list. Then Interpret
 * walks the list by index. Each line is parsed and executed in one step by statement, which may
 * redirect the next index through goto, gosub, return, a then or else part, or next. Expressions
 * go through a recursive-descent chain from expression down to primary and yield either a boxed
 * int or a string. Names that match an interface method are invoked on impl by reflection, with
 * arguments converted to the parameter types.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using basic.Interface;
using Manager.Util;

namespace Manager.Database.uBasic
{
    /// <summary>
    /// Runs a formula script, a small line-oriented BASIC. One statement per line, with an optional
    /// line number in front; a line ":name" is a label. Statements: [let] v = expr, if expr then
    /// statement [else statement], goto/gosub (line number, label or "label"), return,
    /// for v = expr to expr [step expr] / next [v], print, end, rem. Variables hold integers and
    /// start at 0. Any other name is a method of the interface, called with its arguments either in
    /// brackets or after the name, separated by commas or spaces. Member names are string literals;
    /// a number given where a string is expected becomes a signed number ("+5", "-3"), and a string
    /// ends an argument, so "S1" -a passes two. Keywords, variables and method names ignore case.
    /// An error throws an Exception naming the line.
    /// </summary>
    public class Interpreter
    {
        /// <summary>
        /// Number tokens are only unsigned digit runs; a leading minus is a separate Symbol token
        /// that unary applies.
        /// </summary>
        private enum TokenType
        {
            Number,
            String,
            Name,
            Symbol
        }

        /// <summary>
        /// Number is filled only for Number tokens. For a String token, Text is the content without
        /// the outer quotes and with doubled quotes collapsed. Text is what error messages show.
        /// </summary>
        private class Token
        {
            public TokenType Type;
            public string Text;
            public int Number;

            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// Limit and Step are evaluated once, when FOR runs. BodyLine is the index of the stored
        /// line after the FOR line, where NEXT jumps back to.
        /// </summary>
        private class ForLoop
        {
            public string Variable;
            public int Limit;
            public int Step;
            public int BodyLine;
        }

        /// <summary>
        /// SourceLine is the 1-based line in the script text, kept for error messages. It is needed
        /// because blank lines, labels and number-only lines are not stored, so list indices differ
        /// from source lines.
        /// </summary>
        private class Line
        {
            public int SourceLine;
            public string Text;
            public List<Token> Tokens;
        }

        /// <summary>
        /// lineNumbers and labels map to indices in lines, not to source line numbers.
        /// </summary>
        private List<Line> lines;
        private Dictionary<int, int> lineNumbers;
        private Dictionary<string, int> labels;
        private Dictionary<string, int> variables;
        /// <summary>
        /// Holds the index to resume at for each pending GOSUB; RETURN pops the latest.
        /// </summary>
        private Stack<int> gosubStack;
        /// <summary>
        /// Active loops, with the innermost last; NEXT searches from the end.
        /// </summary>
        private List<ForLoop> forLoops;
        private BasicInterlayerInterface impl;
        private bool debug;

        /// <summary>
        /// tokens and position are the token list of the statement being parsed and the read
        /// position in it. Every parse method advances position past what it consumed.
        /// </summary>
        private List<Token> tokens;
        private int position;
        private int current;
        /// <summary>
        /// The index to run after the current line. It defaults to current + 1, and jumps overwrite
        /// it, so a jump takes effect only after the line finishes.
        /// </summary>
        private int next;
        private bool ended;

        /// <summary>
        /// Runs script against impl. A null or empty script does nothing. With debug set, every
        /// executed line is written to the trace log.
        /// </summary>
        public void Interpret(string script, bool debug, BasicInterlayerInterface impl)
        {
            // All run state lives in fields and is reset here, so variables never carry over from
            // one call to the next.
            this.impl = impl;
            this.debug = debug;
            variables = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            gosubStack = new Stack<int>();
            forLoops = new List<ForLoop>();
            // load runs fully before any statement executes, so a tokenize error anywhere stops
            // the run before the script has any effect. Jump targets further down the script are
            // also already known.
            load(script ?? "");

            ended = false;
            current = 0;
            while (!ended && current < lines.Count)
            {
                Line line = lines[current];
                // goto, gosub, return, next and then overwrite this during statement(). Otherwise
                // execution falls through to the following stored line.
                next = current + 1;
                if (debug)
                {
                    MLogger.WriteTrace(string.Format("basic {0}: {1}", line.SourceLine, line.Text));
                }
                try
                {
                    tokens = line.Tokens;
                    position = 0;
                    statement();
                    // Leftover tokens mean trailing text that the statement did not use. For
                    // example, "a = 1 2" fails with "Unexpected 2", because relation stops at a
                    // Number token.
                    if (position < tokens.Count)
                    {
                        throw new Exception("Unexpected " + tokens[position]);
                    }
                }
                catch (Exception ex)
                {
                    // Reflection wraps exceptions thrown by impl methods in
                    // TargetInvocationException; unwrapping makes the message name the impl's own
                    // error.
                    Exception inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                    throw new Exception(string.Format("Line {0} ({1}): {2}", line.SourceLine, line.Text.Trim(), inner.Message), inner);
                }
                // The loop also ends when next equals lines.Count. For example, goto to a label
                // placed after the last statement simply ends the run.
                current = next;
            }
        }

        #region Loading

        private void load(string script)
        {
            lines = new List<Line>();
            lineNumbers = new Dictionary<int, int>();
            labels = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            // Both CRLF and LF endings split lines; a lone CR left at a line end is removed by
            // Trim.
            string[] sourceLines = script.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < sourceLines.Length; i++)
            {
                string text = sourceLines[i].Trim();
                if (text.Length == 0)
                {
                    continue;
                }
                if (text.StartsWith(":"))
                {
                    // The label gets the index that the next stored line will receive, so it names
                    // the line after it. A label at the very end maps to lines.Count. A repeated
                    // label keeps its last position.
                    labels[text.Substring(1).Trim()] = lines.Count;
                    continue;
                }
                List<Token> lineTokens;
                try
                {
                    lineTokens = tokenize(text);
                }
                catch (Exception ex)
                {
                    // Tokenize errors report i + 1, the 1-based source line, in the same format
                    // Interpret uses for run-time errors.
                    throw new Exception(string.Format("Line {0} ({1}): {2}", i + 1, text, ex.Message), ex);
                }
                // A leading number is the line number. A repeated number maps to its later line. A
                // line holding only a number is not stored but still maps to the next stored line,
                // so it can serve as a jump target.
                if (lineTokens.Count > 0 && lineTokens[0].Type == TokenType.Number)
                {
                    lineNumbers[lineTokens[0].Number] = lines.Count;
                    lineTokens.RemoveAt(0);
                }
                if (lineTokens.Count == 0)
                {
                    continue;
                }
                lines.Add(new Line() { SourceLine = i + 1, Text = text, Tokens = lineTokens });
            }
        }

        private List<Token> tokenize(string text)
        {
            List<Token> result = new List<Token>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (char.IsDigit(c))
                {
                    int start = i;
                    while (i < text.Length && char.IsDigit(text[i])) i++;
                    string number = text.Substring(start, i - start);
                    // A digit run larger than int.MaxValue, such as 2147483648, makes int.Parse
                    // throw an OverflowException, which stops loading.
                    result.Add(new Token() { Type = TokenType.Number, Text = number, Number = int.Parse(number, CultureInfo.InvariantCulture) });
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_')) i++;
                    string name = text.Substring(start, i - start);
                    // rem is recognised only as a whole name, so "remark" is an ordinary name. It
                    // also ends lines after other tokens: "a = 1 rem x" keeps only a = 1.
                    if (name.Equals("rem", StringComparison.OrdinalIgnoreCase))
                    {
                        // The rest of the line is a remark.
                        break;
                    }
                    result.Add(new Token() { Type = TokenType.Name, Text = name });
                }
                else if (c == '"')
                {
                    // A doubled quote inside a string stands for one quote.
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= text.Length)
                        {
                            throw new Exception("Unterminated string");
                        }
                        if (text[i] == '"')
                        {
                            if (i + 1 < text.Length && text[i + 1] == '"')
                            {
                                sb.Append('"');
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        sb.Append(text[i]);
                        i++;
                    }
                    result.Add(new Token() { Type = TokenType.String, Text = sb.ToString() });
                }
                else
                {
                    // Two-character operators are tried first, so "<=" is not read as "<" followed
                    // by "=".
                    string two = i + 1 < text.Length ? text.Substring(i, 2) : null;
                    if (two == "<=" || two == ">=" || two == "<>")
                    {
                        result.Add(new Token() { Type = TokenType.Symbol, Text = two });
                        i += 2;
                    }
                    else if ("+-*/%()=<>,;".IndexOf(c) >= 0)
                    {
                        result.Add(new Token() { Type = TokenType.Symbol, Text = c.ToString() });
                        i++;
                    }
                    else
                    {
                        // Any other character, such as '!' or '.', stops loading with this error.
                        throw new Exception("Unexpected character '" + c + "'");
                    }
                }
            }
            return result;
        }

        #endregion

        #region Statements

        private void statement()
        {
            Token token = tokens[position];
            if (token.Type != TokenType.Name)
            {
                throw new Exception("Statement expected at " + token);
            }
            // A keyword is matched before anything else, so a variable named like a keyword cannot
            // start an assignment without let.
            switch (token.Text.ToLowerInvariant())
            {
                case "let":
                    position++;
                    assignment();
                    break;
                case "if":
                    position++;
                    ifStatement();
                    break;
                case "goto":
                    position++;
                    next = target();
                    break;
                case "gosub":
                    position++;
                    int to = target();
                    // next still holds the line after the GOSUB line at this point, so RETURN
                    // resumes there, even when gosub stands in a then part.
                    gosubStack.Push(next);
                    next = to;
                    break;
                case "return":
                    position++;
                    if (gosubStack.Count == 0)
                    {
                        throw new Exception("RETURN without GOSUB");
                    }
                    next = gosubStack.Pop();
                    break;
                case "for":
                    position++;
                    forStatement();
                    break;
                case "next":
                    position++;
                    nextStatement();
                    break;
                case "print":
                    position++;
                    printStatement();
                    break;
                case "end":
                    position++;
                    ended = true;
                    break;
                default:
                    // A name followed by "=" is an assignment without let, for example "x = 5".
                    // Any other name must be an interface method called as a statement, and call
                    // throws "Unknown statement" when there is none.
                    if (isSymbol(position + 1, "="))
                    {
                        assignment();
                    }
                    else
                    {
                        position++;
                        call(token.Text, false);
                    }
                    break;
            }
        }

        private void assignment()
        {
            string name = variableName();
            expect("=");
            // Only integers can be stored: a = "S1" fails in number() with "Number expected".
            variables[name] = number(expression());
        }

        private void ifStatement()
        {
            // Any nonzero value is true, so "if 5 then ..." runs its then part.
            bool condition = number(expression()) != 0;
            expectName("then");
            if (condition)
            {
                thenPart();
                // What follows an else that was not taken is skipped.
                position = tokens.Count;
            }
            else
            {
                // When the condition is false, tokens are skipped up to the first else on the
                // line. With no else, nothing more runs on this line. An else always pairs with
                // the first if, so in "if a then if b then x else y", y runs when a is 0.
                while (position < tokens.Count && !isName(position, "else"))
                {
                    position++;
                }
                if (position < tokens.Count)
                {
                    position++;
                    thenPart();
                }
            }
        }

        /// <summary>
        /// The part after then or else: a line number to jump to, or one statement.
        /// </summary>
        private void thenPart()
        {
            // The tokens are narrowed to the part before the first else, so a statement in the
            // then part cannot read into the else part. The full list is restored afterwards.
            List<Token> all = tokens;
            int end = position;
            while (end < all.Count && !isName(end, "else"))
            {
                end++;
            }
            tokens = all.GetRange(0, end);
            // Only a single Number token is a jump, as in "then 100". A form such as "then 100 +
            // 1" reaches statement() and fails with "Statement expected at 100".
            if (position + 1 == end && tokens[position].Type == TokenType.Number)
            {
                next = target();
            }
            else
            {
                statement();
            }
            if (position < tokens.Count)
            {
                throw new Exception("Unexpected " + tokens[position]);
            }
            tokens = all;
        }

        private void forStatement()
        {
            string name = variableName();
            expect("=");
            // The start value is stored before the limit is evaluated, so the limit sees it. For
            // example, "for i = 1 to i + 5" gets limit 6.
            variables[name] = number(expression());
            expectName("to");
            int limit = number(expression());
            int step = 1;
            if (isName(position, "step"))
            {
                position++;
                step = number(expression());
            }
            // Re-entering a FOR for the same variable, for example by jumping back to it, replaces
            // the old loop entry instead of stacking a second one.
            forLoops.RemoveAll(x => string.Equals(x.Variable, name, StringComparison.OrdinalIgnoreCase));
            forLoops.Add(new ForLoop() { Variable = name, Limit = limit, Step = step, BodyLine = next });
        }

        /// <summary>
        /// The loop test is made here, so a loop body runs at least once.
        /// </summary>
        private void nextStatement()
        {
            // A bare NEXT closes the innermost loop; "next v" finds the latest loop of v, ignoring
            // case.
            int index = forLoops.Count - 1;
            if (position < tokens.Count)
            {
                string name = variableName();
                index = forLoops.FindLastIndex(x => string.Equals(x.Variable, name, StringComparison.OrdinalIgnoreCase));
            }
            if (index < 0)
            {
                throw new Exception("NEXT without FOR");
            }
            ForLoop loop = forLoops[index];
            // Loops opened after the matched one are dropped. A NEXT for an outer loop therefore
            // also closes any inner loops that were left by a jump.
            forLoops.RemoveRange(index + 1, forLoops.Count - index - 1);
            int value = getVariable(loop.Variable) + loop.Step;
            variables[loop.Variable] = value;
            // A step of 0 or more counts up, and a negative step counts down. Example: "for i = 10
            // to 5 step -2" runs with 10, 8 and 6, then i becomes 4 and the loop exits. "for i = 5
            // to 1" runs its body once and leaves i at 6.
            if (loop.Step >= 0 ? value <= loop.Limit : value >= loop.Limit)
            {
                next = loop.BodyLine;
            }
            else
            {
                forLoops.RemoveAt(index);
            }
        }

        private void printStatement()
        {
            StringBuilder sb = new StringBuilder();
            while (position < tokens.Count)
            {
                // Separators only divide items and add no spacing, so print "a", 1 writes "a1".
                if (isSymbol(position, ",") || isSymbol(position, ";"))
                {
                    position++;
                    continue;
                }
                object value = expression();
                sb.Append(value is int ? ((int)value).ToString(CultureInfo.InvariantCulture) : value.ToString());
            }
            // Output goes to ERROR_LOG only when impl also implements PrintInterface. Otherwise
            // the items are still evaluated, including any method calls, and the text is dropped.
            PrintInterface print = impl as PrintInterface;
            if (print != null)
            {
                print.ERROR_LOG(sb.ToString());
            }
        }

        /// <summary>
        /// A line number, a label name or a label in quotes.
        /// </summary>
        private int target()
        {
            if (position >= tokens.Count)
            {
                throw new Exception("Jump target expected");
            }
            Token token = tokens[position++];
            int index;
            if (token.Type == TokenType.Number)
            {
                // A number is looked up as a line number. An unknown number falls through to the
                // error below.
                if (lineNumbers.TryGetValue(token.Number, out index))
                {
                    return index;
                }
            }
            else if (token.Type == TokenType.Name || token.Type == TokenType.String)
            {
                // Names and quoted strings are both label names, matched ignoring case. "goto x"
                // jumps to label x, never to the value of a variable x.
                if (labels.TryGetValue(token.Text, out index))
                {
                    return index;
                }
            }
            throw new Exception("Unknown jump target " + token);
        }

        #endregion

        #region Expressions

        /// <summary>
        /// Precedence, from loosest to tightest: or, and, not, comparison, + and -, then * / %.
        /// Both sides of or and and are always evaluated, so method calls on the right still run.
        /// Results are 0 or 1.
        /// </summary>
        private object expression()
        {
            object left = andExpression();
            while (isName(position, "or"))
            {
                position++;
                int right = number(andExpression());
                left = (number(left) != 0 || right != 0) ? 1 : 0;
            }
            return left;
        }

        private object andExpression()
        {
            object left = notExpression();
            while (isName(position, "and"))
            {
                position++;
                int right = number(notExpression());
                left = (number(left) != 0 && right != 0) ? 1 : 0;
            }
            return left;
        }

        private object notExpression()
        {
            if (isName(position, "not"))
            {
                position++;
                // not 5 gives 0, and not 0 gives 1. The recursion allows "not not x".
                return number(notExpression()) == 0 ? 1 : 0;
            }
            return relation();
        }

        private object relation()
        {
            object left = sum();
            // Only one comparison is read, so "a < b < c" leaves the second "<" unread and the
            // line fails. A string left side never compares, so if "a" = "b" fails later with
            // "Number expected".
            if (left is int && position < tokens.Count && tokens[position].Type == TokenType.Symbol)
            {
                string op = tokens[position].Text;
                if (op == "=" || op == "<>" || op == "<" || op == ">" || op == "<=" || op == ">=")
                {
                    position++;
                    int a = number(left);
                    int b = number(sum());
                    bool result;
                    switch (op)
                    {
                        case "=": result = a == b; break;
                        case "<>": result = a != b; break;
                        case "<": result = a < b; break;
                        case ">": result = a > b; break;
                        case "<=": result = a <= b; break;
                        default: result = a >= b; break;
                    }
                    return result ? 1 : 0;
                }
            }
            return left;
        }

        private object sum()
        {
            object left = product();
            // While left is a string this loop does not run. That is how a bracketless call splits
            // "S1" -a into two arguments.
            while (left is int && (isSymbol(position, "+") || isSymbol(position, "-")))
            {
                string op = tokens[position++].Text;
                int right = number(product());
                left = op == "+" ? number(left) + right : number(left) - right;
            }
            return left;
        }

        private object product()
        {
            object left = unary();
            while (left is int && (isSymbol(position, "*") || isSymbol(position, "/") || isSymbol(position, "%")))
            {
                string op = tokens[position++].Text;
                int right = number(unary());
                if (op == "*")
                {
                    left = number(left) * right;
                }
                else
                {
                    if (right == 0)
                    {
                        throw new Exception("Division by zero");
                    }
                    // Integer division truncates toward zero: -7 / 2 is -3, and -7 % 2 is -1.
                    left = op == "/" ? number(left) / right : number(left) % right;
                }
            }
            return left;
        }

        private object unary()
        {
            if (isSymbol(position, "-"))
            {
                position++;
                // number() rejects a string, so -"S1" throws. A literal such as -3 becomes the int
                // -3, which call can then turn into the string "-3".
                return -number(unary());
            }
            if (isSymbol(position, "+"))
            {
                position++;
                return number(unary());
            }
            return primary();
        }

        private object primary()
        {
            if (position >= tokens.Count)
            {
                throw new Exception("Value expected");
            }
            Token token = tokens[position++];
            switch (token.Type)
            {
                case TokenType.Number:
                    return token.Number;
                case TokenType.String:
                    return token.Text;
                case TokenType.Symbol:
                    if (token.Text == "(")
                    {
                        object value = expression();
                        expect(")");
                        return value;
                    }
                    break;
                case TokenType.Name:
                    // A name that matches an interface method is always called, so it can never be
                    // read as a variable; fid and fid() both call. Any other name is a variable,
                    // and a variable never assigned reads as 0.
                    if (findMethod(token.Text) != null)
                    {
                        return call(token.Text, true);
                    }
                    return getVariable(token.Text);
            }
            throw new Exception("Unexpected " + token);
        }

        #endregion

        #region Calls

        private MethodInfo findMethod(string name)
        {
            // Only these two interfaces are searched, and only those impl implements, so other
            // public methods of impl's class cannot be called from a script.
            IEnumerable<Type> types = new Type[] { typeof(BasicInterlayerInterface), typeof(PrintInterface) }.Where(t => t.IsInstanceOfType(impl));
            // IsSpecialName excludes property accessors, so get_IsGlobalStatusSet and
            // set_IsGlobalStatusSet are not callable as statements.
            return types.SelectMany(t => t.GetMethods())
                .Where(m => !m.IsSpecialName && string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();
        }

        /// <summary>
        /// Calls the interface method name with the arguments that follow it. A method that returns
        /// nothing may not be used as a value; a null result counts as 0.
        /// </summary>
        private object call(string name, bool asValue)
        {
            MethodInfo method = findMethod(name);
            if (method == null)
            {
                throw new Exception("Unknown statement " + name);
            }
            List<object> arguments = new List<object>();
            bool brackets = isSymbol(position, "(");
            if (brackets)
            {
                position++;
                if (isSymbol(position, ")"))
                {
                    position++;
                }
                else
                {
                    // Bracketed arguments are full expressions, so comparisons and or/and are
                    // allowed inside them.
                    arguments.Add(expression());
                    while (isSymbol(position, ","))
                    {
                        position++;
                        arguments.Add(expression());
                    }
                    expect(")");
                }
            }
            else
            {
                // Without brackets, at most as many arguments are read as the method has
                // parameters, each with sum(). Reading stops at else, then, and, or or ")", and
                // commas are optional. For example, result_status_set "S1" 2 reads "S1" and 2.
                ParameterInfo[] expected = method.GetParameters();
                while (arguments.Count < expected.Length && position < tokens.Count && !isName(position, "else")
                    && !isName(position, "then") && !isName(position, "and") && !isName(position, "or") && !isSymbol(position, ")"))
                {
                    if (isSymbol(position, ","))
                    {
                        position++;
                    }
                    arguments.Add(sum());
                }
            }

            ParameterInfo[] parameters = method.GetParameters();
            // For example, set_avaliable() gives "set_avaliable takes 1 arguments, not 0".
            if (arguments.Count != parameters.Length)
            {
                throw new Exception(string.Format("{0} takes {1} arguments, not {2}", method.Name, parameters.Length, arguments.Count));
            }
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].ParameterType == typeof(string))
                {
                    // An int given for a string parameter gets an explicit sign: 5 becomes "+5",
                    // -3 becomes "-3", and 0 becomes "+0" through the third format section.
                    values[i] = arguments[i] is int ? ((int)arguments[i]).ToString("+0;-0;+0", CultureInfo.InvariantCulture) : arguments[i];
                }
                else
                {
                    // Every non-string parameter receives an int, and a string argument there
                    // throws "Number expected".
                    values[i] = number(arguments[i]);
                }
            }

            object result = method.Invoke(impl, values);
            if (asValue)
            {
                if (method.ReturnType == typeof(void))
                {
                    throw new Exception(method.Name + " returns no value");
                }
                // A null result, such as from compare's int? return, counts as 0. When the call is
                // a statement, the result is discarded.
                return result == null ? 0 : Convert.ToInt32(result, CultureInfo.InvariantCulture);
            }
            return null;
        }

        #endregion

        #region Helpers

        private int number(object value)
        {
            if (value is int)
            {
                return (int)value;
            }
            throw new Exception("Number expected, not \"" + value + "\"");
        }

        private int getVariable(string name)
        {
            int value;
            // TryGetValue leaves value at 0 for a missing name, which is how unset variables read
            // as 0.
            variables.TryGetValue(name, out value);
            return value;
        }

        private string variableName()
        {
            if (position >= tokens.Count || tokens[position].Type != TokenType.Name)
            {
                throw new Exception("Variable expected");
            }
            return tokens[position++].Text;
        }

        private bool isSymbol(int index, string text)
        {
            // The bounds check makes lookahead past the end simply false, so callers can peek at
            // position + 1 without testing the length.
            return index < tokens.Count && tokens[index].Type == TokenType.Symbol && tokens[index].Text == text;
        }

        private bool isName(int index, string text)
        {
            return index < tokens.Count && tokens[index].Type == TokenType.Name && string.Equals(tokens[index].Text, text, StringComparison.OrdinalIgnoreCase);
        }

        private void expect(string symbol)
        {
            if (!isSymbol(position, symbol))
            {
                throw new Exception("'" + symbol + "' expected");
            }
            position++;
        }

        private void expectName(string name)
        {
            if (!isName(position, name))
            {
                // The message shows the keyword in upper case, such as "THEN expected".
                throw new Exception(name.ToUpperInvariant() + " expected");
            }
            position++;
        }

        #endregion
    }
}
