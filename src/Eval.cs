/*
 * Evaluates arithmetic expressions in a string. ParseToken splits the string by regular expression
 * into identifiers, numbers and operator characters, and marks an identifier followed by ( or [ as
 * a function. A recursive-descent parser (eval_exp, eval_term, eval_factor) then walks the tokens
 * through the shared _index. Variables and function or array calls are resolved by caller
 * handlers, which are held in fields only while DoEval runs, so an instance's state belongs to one
 * evaluation at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

public class Eval {
	enum TokenType {
		Identifier,
		Func,
		Operator,
		Constant,
	}

	public enum FuncType {
		Invalid,
		Function,
		Array,
	}

	class Token {
		public TokenType type;
		public string name;
		public double value;
		public int index;
	}

	Func<string, double> _get_value_handler;
	Func<string, FuncType, List<double>, double> _call_func_handler;
	
	List<Token> _tokens;
	int _index;
	string _err_msg;

	public Eval() {
	}
	
	/// <summary>
	/// get_value: 获取变量的值
	/// call_func: 调用函数，返回函数值
	/// </summary>
	public double DoEval(string str, Func<string, double> get_value, 
		Func<string, FuncType, List<double>, double> call_func) {
		if (string.IsNullOrEmpty(str)) {return 0;}

		_get_value_handler = get_value;
		_call_func_handler = call_func;
		_tokens = ParseToken(str);
		_index = 0;
		_err_msg = null;
		// Any error recorded along the way makes the whole result 0, e.g. "4/0" returns 0 rather
		// than 4.
		var ret = eval_exp();

		_get_value_handler = null;
		_call_func_handler = null;
		_tokens = null;

		if (_err_msg != null) {
			return 0;
		}
		return ret;
	}

	Token get_next() {
		return _tokens[_index++];
	}
	string peek_next_name() {
		return _index < _tokens.Count ? _tokens[_index].name : null;
	}

	void error(string msg) {
		_err_msg = msg;
	}

	double eval_exp() {
		double v1 = eval_term();
		while (true) {
			string op = peek_next_name();
			if (op != "+" && op != "-") {
				break;
			}
			get_next();
			double v2 = eval_term();
			// .. 处理两个表达式间的运算符
			if (op == "+") {
				v1 = v1 + v2;
			} else if (op == "-") {
				v1 = v1 - v2;
			}
		}

		return v1;
	}

	/// <summary>
	/// *, /, % and ^ share one precedence level and fold left to right, so "2*3^2" is (2*3)^2 = 36
	/// and "2^3^2" is 64.
	/// </summary>
	double eval_term() {
		double v1 = eval_factor();
		while (true) {
			string op = peek_next_name();
			if ((op != "*") && (op != "/") && (op != "%") && (op != "^")) {
				break;
			}
			get_next();
			double v2 = eval_factor();
			if (op == "*") {
				v1 = v1 * v2;
			} else if (op == "/") {
				if (v2 == 0) {
					error("除0错误");
				} else {
					v1 = v1 / v2;
				}
			} else if (op == "%") {
				v1 = v1 % v2;
			} else if (op == "^") {
				v1 = Math.Pow(v1, v2);
			}
		}

		return v1;
	}
	
	double eval_factor() {
		Token tk = get_next();
		if (tk.type == TokenType.Constant) {
			return tk.value;
		} else if (tk.type == TokenType.Operator) {
			if (tk.name == "-") {
				// Unary minus takes only the next factor, so "-2^2" gives (-2)^2 = 4.
				return -eval_factor();
			} else if (tk.name == "(") {
				double v1 = eval_exp();
				string tmp_tk = get_next().name;
				if (tmp_tk != ")") {
					error("找不到匹配的 ')'符号.");
				}
				return v1;
			} else {
				error("未知的操作符 '" + tk.name + "'");
			}
		} else if (tk.type == TokenType.Func) {
			string name = tk.name;
			string bracket = get_next().name;
			List<double> args = null;
			FuncType func_type = FuncType.Invalid;
			if (bracket == "(") {
				// .. 调用函数格式
				args = eval_args();
				var arg_tk = get_next().name;
				if (arg_tk != ")") {error("函数后面缺少 ')' ");}
				func_type = FuncType.Function;
			} else if (bracket == "[") {
				// .. 数组格式
				args = eval_args();
				var arg_tk = get_next().name;
				if (arg_tk != "]") {error("数组后面缺少 ']' ");}
				func_type = FuncType.Array;
			} else {
				error("非法的函数符号:" + bracket);
				return 0;
			}

			// Arguments are fully evaluated before the handler is called; "f()" passes an empty
			// list.
			return _call_func_handler(name, func_type, args);
		} else if (tk.type == TokenType.Identifier) {
			// .. 获取变量值
			return _get_value_handler(tk.name);
		} else {
			error("未知的单词类型:" + tk.type);
		}
		return 0;
	}
	
	/// <summary>
	/// A ) or ] right after the bracket gives an empty list; otherwise full expressions are read
	/// while commas separate them.
	/// </summary>
	List<double> eval_args() {
		List<double> ret = new List<double>();
		string first_tk_name = peek_next_name();
		if (first_tk_name != ")" && first_tk_name != "]") {
			while (true) {
				double val = eval_exp();
				ret.Add(val);

				string tmp_tk = peek_next_name();
				if (tmp_tk == ",") {
					get_next();
				} else {
					break;
				}
			}
		}
		return ret;
	}

	static List<Token> ParseToken(string str) {
		// .. 解析标识符/数值/操作符/函数
		var pattern = @"(\s+) | ([a-zA-Z_]\w*) | ([\d\.]+ ([eE][\+\-]?\d+)? ) | ([ \+ \- \* \/ \% \^ \( \) \, \[ \] ])";
		var regex = new Regex(pattern, RegexOptions.IgnorePatternWhitespace);
		var tokens = new List<Token>();

		MatchCollection matches = regex.Matches(str);
		// Characters that match no group produce no token and are passed over, e.g. "2 $ 3" yields
		// only the tokens 2 and 3.
		foreach (Match m in matches) {
			var tk = new Token();
			tk.name = m.Value;
			tk.index = m.Index;

			// .. 忽略空白
			if (m.Groups[1].Success) {continue;}
			if (m.Groups[2].Success) {
				tk.type = TokenType.Identifier;
			} else if (m.Groups[3].Success) {
				tk.type = TokenType.Constant;
				// The invariant culture makes "." the decimal point; exponent forms such as 1e3
				// are accepted.
				tk.value = double.Parse(m.Value, CultureInfo.InvariantCulture);
			} else {
				tk.type = TokenType.Operator;
			}
			tokens.Add(tk);
		}

		// .. 如果标识符后面为'('则将标示符设置为Func
		for (int i = 0; i < tokens.Count - 1; i++) {
			var tk_1 = tokens[i];
			if (tk_1.type == TokenType.Identifier) {
				var tk_2 = tokens[i + 1];
				if (tk_2.type == TokenType.Operator) {
					if (tk_2.name == "(" || tk_2.name == "[") {
						tk_1.type = TokenType.Func;
					}
				}
			}
		}
		
		return tokens;
	}
}
