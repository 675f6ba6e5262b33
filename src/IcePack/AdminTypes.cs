/*
 * The IcePack types that the Admin interface's generated code and the viewer use beside the
 * interface itself: the servant type, the server description, the user exceptions and the stream
 * numbers that writeMessage takes.
 */
namespace IcePack
{
    /// <summary>
    /// A registry servant: the type that the collocated delegate calls.
    /// </summary>
    public interface Admin : Ice.Object, Admin_Operations
    {
    }

    /// <summary>
    /// The fd values of writeMessage.
    /// </summary>
    public abstract class AdminStreamType
    {
        public const int STDOUT = 1;
        public const int STDERR = 2;
    }

    /// <summary>
    /// What the registry knows of a deployed server, as getServerDescription returns it.
    /// </summary>
    public class ServerDescription
    {
        public string node;
        public string descriptor;
        public string path;
        public string pwd;
        public string[] targets;
        public string[] args;
        public string[] envs;

        public void __write(IceInternal.BasicStream __os)
        {
            __os.writeString(node);
            __os.writeString(descriptor);
            __os.writeString(path);
            __os.writeString(pwd);
            __os.writeStringSeq(targets);
            __os.writeStringSeq(args);
            __os.writeStringSeq(envs);
        }

        public void __read(IceInternal.BasicStream __is)
        {
            node = __is.readString();
            descriptor = __is.readString();
            path = __is.readString();
            pwd = __is.readString();
            targets = __is.readStringSeq();
            args = __is.readStringSeq();
            envs = __is.readStringSeq();
        }
    }

    public class DeploymentException : Ice.UserException
    {
    }

    public class NodeUnreachableException : Ice.UserException
    {
    }

    public class ServerNotExistException : Ice.UserException
    {
    }

    public class NodeNotExistException : Ice.UserException
    {
    }

    public class ObjectExistsException : Ice.UserException
    {
    }

    public class ObjectNotExistException : Ice.UserException
    {
    }

    public class ObjectDeploymentException : Ice.UserException
    {
    }

    public class BadSignalException : Ice.UserException
    {
    }

    public class AdapterNotExistException : Ice.UserException
    {
    }
}
