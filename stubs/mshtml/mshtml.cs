// Stand-in for the mshtml COM interfaces (not served by NuGet): the members that GeoSuite's HTML view calls to find
// and select text. The browser's document hands them in through WebBrowser.Document.DomDocument; where the browser
// gives no such document (Mono), the callers' casts give null.
namespace mshtml
{
    public interface IHTMLDocument2
    {
        IHTMLElement body { get; }

        IHTMLSelectionObject selection { get; }
    }

    public interface IHTMLElement
    {
        string innerText { get; }

        int sourceIndex { get; }

        string tagName { get; }
    }

    public interface IHTMLBodyElement
    {
        IHTMLTxtRange createTextRange();
    }

    public interface IHTMLSelectionObject
    {
        void clear();
    }

    public interface IHTMLTxtRange
    {
        bool findText(string text, int count, int flags);

        int moveStart(string unit, int count);

        void setEndPoint(string how, IHTMLTxtRange sourceRange);

        void select();

        IHTMLElement parentElement();
    }
}
