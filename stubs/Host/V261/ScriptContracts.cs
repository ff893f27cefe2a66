// Stand-in for the script engine's result contracts, which the CAD application hands to the API.
namespace InterpreterContracts.Results
{
    public interface IScriptResult
    {
        bool HasError { get; }
        IScriptError Error { get; }
    }

    public interface IScriptError
    {
        string Message { get; }
        IScriptException Exception { get; }
    }

    public interface IScriptException
    {
        // The innermost frame first; Back leads to the caller's frame, null past the outermost.
        IStackTrace Trace { get; }
    }

    public interface IStackTrace
    {
        IStackFrame Frame { get; }
        IStackTrace Back { get; }
    }

    public interface IStackFrame
    {
        IStatement Statement { get; }
        int LineNumber { get; }
    }

    public interface IStatement
    {
        string Text { get; }
    }
}
