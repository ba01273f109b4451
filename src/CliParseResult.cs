/*
 * Wraps a command-line parser result; Options is the parsed value when it is a VerbOptionsBase,
 * else null.
 */
using Rebex.SftpServer.Cli;

namespace Rebex.SftpServer.AdminWeb;

public class CliParseResult(ParserResult<object> result)
{
	public ParserResult<object> Result { get; } = result;

	public VerbOptionsBase? Options => Result.Value as VerbOptionsBase;
}

public class CliParseSuccess(ParserResult<object> result) : CliParseResult(result);
