/*
 * Undo and redo commands, with flags reporting whether each is possible.
 */
namespace ZENVAREL.Services;

public interface IUndoEngine
{
    bool CanRedo { get; }
    bool CanUndo { get; }
    void Redo();
    void Undo();
}
