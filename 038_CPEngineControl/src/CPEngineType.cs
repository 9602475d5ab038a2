/*
 * Lists three engine kinds, which IEngineControl reports through its read-only EngineType
 * property.
 */
namespace CPEngineControl
{
    public enum CPEngineType
    {
        OpenGL,
        DirectX,
        XNA,
    }
}
