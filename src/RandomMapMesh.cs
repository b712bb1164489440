/*
 * Holds a fixed grid of map nodes addressed by offsets from its centre cell, plus a cursor on the
 * current cell. Create allocates the grid with only the centre filled; callers fill other cells
 * through the offset indexer. The Move methods step the cursor only onto cells already filled.
 * Offsets and steps past the edges are clamped to the border rather than rejected.
 */
using UnityEngine;

/// <summary>
/// 构建随机地图网格
/// </summary>
public class RandomMapMesh {

    /// <summary>
    /// Per-cell data; cells never assigned stay null in the grid.
    /// </summary>
    public class NodeMesh
    {
        public GameEnum.DirectionBit _openPath;
        public MapNodeSceneCtrl _mapNodeSceneCtrl;
        public MapNodeViewCtrl _mapNodeViewCtrl;
        public string _mapNodePrefab;
        public MultiLineRenderer[] _lineRenderers;
        public bool _branch;
        public bool _isBoss;
        public GameEnum.NodeTaskState _taskState;
    }
    private NodeMesh[,] _mapMeshs;
    private int _centerX;
    private int _centerY;
    private int _horizontalConut;
    private int _verticalConut;

    private int _currentX;
    private int _currentY;

    public static RandomMapMesh Create(int horizontalConut, int verticalConut)
    {
        var n = new RandomMapMesh();
        n._horizontalConut = horizontalConut;
        n._verticalConut = verticalConut;
        // Both counts must be at least 1, or writing the centre cell throws.
        n._mapMeshs = new NodeMesh[horizontalConut, verticalConut];
        // Integer division: a 5x4 grid centres at (2,2); with an even count the upper of the two
        // middle indices is chosen.
        n._centerX = (horizontalConut / 2);
        n._centerY = (verticalConut / 2);
        n._currentX = n._centerX;
        n._currentY = n._centerY;
        n._mapMeshs[n._centerX, n._centerY] = new NodeMesh();
        return n;
    }

    //获取中心节点
    public NodeMesh center {
        get
        {
            return _mapMeshs[_centerX, _centerY];
        }
        set
        {
            _mapMeshs[_centerX, _centerY] = value;
        }
    }

    public NodeMesh current  {
        get {
            // Non-null while the centre stays filled, since the cursor starts there and only moves
            // onto filled cells.
            return _mapMeshs[_currentX, _currentY];
        }
    }

    //获取相对中心节点偏移，当前位置的节点
    public NodeMesh this[int horizontal,int vertical]
    {
        get
        {
            // Clamped, not checked: on a 5x5 grid, [4,-1] gives x 6 clamped to 4 and y 1, so
            // out-of-range offsets read or overwrite an edge cell.
            var x = _centerX + horizontal;
            var y = _centerY + vertical;
            if (x >= _horizontalConut)
            {
                x = _horizontalConut - 1;
            }
            if (x < 0)
            {
                x = 0;
            }
            if ( y >= _verticalConut)
            {
                y = _verticalConut - 1;
            }
            if ( y < 0)
            {
                y = 0;
            }
            return _mapMeshs[x, y];
        }
        set
        {
            var x = _centerX + horizontal;
            var y = _centerY + vertical;
            if (x >= _horizontalConut)
            {
                x = _horizontalConut - 1;
            }
            if (x < 0)
            {
                x = 0;
            }
            if (y >= _verticalConut)
            {
                y = _verticalConut - 1;
            }
            if (y < 0)
            {
                y = 0;
            }
            _mapMeshs[x, y] = value;
        }
    }
    public void MoveUp()
    {
        // Up is +y; a step past the top clamps back onto the current row, and the cursor moves
        // only if the target cell is not null.
        var y = _currentY + 1;
        if (y < 0)
        {
            y = 0;
        }
        if (y >= _verticalConut)
        {
            y = _verticalConut - 1;
        }
        if (_mapMeshs[_currentX, y] != null)
        {
            _currentY = y;
        }
    }
    /// <summary>
    /// Reports the cursor as an offset from the centre, in the same coordinates the indexer takes.
    /// </summary>
    public int currentX { get { return _currentX - _centerX; } }
    public int currentY { get { return _currentY - _centerY; } }

    public void MoveDown()
    {
        // Mirrors MoveUp toward y 0; at the bottom row the clamp leaves the cursor in place.
        var y = _currentY - 1;
        if (y < 0)
        {
            y = 0;
        }
        if (y >= _verticalConut)
        {
            y = _verticalConut - 1;
        }
        if (_mapMeshs[_currentX, y] != null)
        {
            _currentY = y;
        }
    }
    public void MoveLeft()
    {
        // Left is -x; at column 0 the clamp keeps the cursor where it is.
        var x = _currentX - 1;
        if (x < 0)
        {
            x = 0;
        }
        if (x >= _horizontalConut)
        {
            x = _horizontalConut - 1;
        }
        if (_mapMeshs[x, _currentY] != null)
        {
            _currentX = x;
        }
    }
    public void MoveRight()
    {
        var x = _currentX + 1;
        if (x < 0)
        {
            x = 0;
        }
        if (x >= _horizontalConut)
        {
            x = _horizontalConut - 1;
        }
        // An empty neighbour blocks the move, so the cursor only travels over cells that have been
        // filled.
        if (_mapMeshs[x, _currentY] != null)
        {
            _currentX = x;
        }
    }
}
