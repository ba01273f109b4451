using FluentValidation;
using Rebex.SftpServer.WebConfig;

namespace Rebex.SftpServer.AdminWeb;

public class jrdut : AbstractValidator<WebConfiguration>
{
	public jrdut()
	{
		RuleFor(x => x.Bindings).NotEmpty();
		RuleForEach(x => x.Bindings).ChildRules(binding => binding.RuleFor(x => x.Port).InclusiveBetween(1, 65535));
	}
}
