/*
 * Declares empty types: a one-string record, two classes and an interface with a sub-interface.
 */
namespace Rebex.SftpServer.AdminWeb;

public record gmyaz(string ntams);

public class szzue;

public class UserState;

public interface qihmm;

public interface wbeek : qihmm;
