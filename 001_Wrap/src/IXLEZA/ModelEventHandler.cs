/*
 * Callback type for Model events; handlers receive the raising Model.
 */
using GLSharp;


namespace IXLEZA
{
    public delegate void ModelEventHandler(Model sender);

}
