using GLSharp;

namespace IXLEZA
{
    /// <summary>
    /// Only Metrics and LayoutPosition are writable through this interface; all other state is
    /// read-only and comes from the implementer.
    /// </summary>
    public interface ITextModel
    {
        // Gets the original metric, which was set at init of the model.
        Metrics OriginalMetrics { get; }

        // Gets or sets the metrics of the model.
        Metrics Metrics { get; set; }

        // Gets whether or not a break line is set or not.
        bool BreakLine { get; }

        // Gets whether or not the text model is layuout vertical or not.
        bool Vertical { get; }

        // Gets the cell height.
        float CellHeight { get; }
 
        // Gets or sets the layout position of the model.
        Position LayoutPosition { get; set; }

        // Resets the metrics.
        void ResetMetrics();

        // Lay out text.
        void LayOut();
    }


}
