using Rebex.SftpServer.Cli;

namespace Rebex.SftpServer.AdminWeb;

public class CliParseResult(ParserResult<object> result)
{
	public ParserResult<object> Result { get; } = result;

	public VerbOptionsBase? irwrq => Result.Value as VerbOptionsBase;
}

public class rornx(ParserResult<object> result) : CliParseResult(result);
