using Rebex.BuruSftp.Common.Data;

namespace ojxzz;

public interface votzu
{
	gxsxu Users { get; }
}
