/*
 * Answers GET api/customization with the UICustomization instance resolved from dependency
 * injection.
 */
using Microsoft.AspNetCore.Mvc;

namespace Rebex.SftpServer.AdminWeb.Controllers.Api;

[Route("api/customization")]
public class CustomizationController : ControllerBase
{
	[HttpGet]
	public UICustomization Get([FromServices] UICustomization customization) => customization;
}
