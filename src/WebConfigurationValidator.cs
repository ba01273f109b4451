/*
 * Validates the web configuration: Bindings must be non-empty and every binding's port must lie
 * from 1 to 65535.
 */
using FluentValidation;
using Rebex.SftpServer.WebConfig;

namespace Rebex.SftpServer.AdminWeb;

public class WebConfigurationValidator : AbstractValidator<WebConfiguration>
{
	public WebConfigurationValidator()
	{
		RuleFor(x => x.Bindings).NotEmpty();
		RuleForEach(x => x.Bindings).ChildRules(binding => binding.RuleFor(x => x.Port).InclusiveBetween(1, 65535));
	}
}
