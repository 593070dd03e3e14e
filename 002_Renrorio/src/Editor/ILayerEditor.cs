using Renrorio.MapData;

namespace Renrorio.Editor
{
    /// <summary>
    /// What a click on a floor tile does in the editor: the left button paints, the right erases.
    /// </summary>
    interface ILayerEditor
    {
        void LeftClick(Floor floor, MapGridPosition position);
        void RightClick(Floor floor, MapGridPosition position);
    }
}
