/*
 * Finds a path on a grid of walkable flags using A* with four-way moves, a step cost of 1 and a
 * Manhattan-distance estimate to the goal. Create drives the search through an AStarManager, which
 * owns the open list and a pool of Node objects keyed by cell index. Each Node keeps its cost from
 * the start and a link to the node that opened it, so the path is recovered by walking those links
 * back from the goal.
 */
using System.Collections.Generic;
using UnityEngine;

public class AStar
{
    public struct sPoint
    {
        public int x;
        public int y;

        public sPoint(int _x, int _y)
        {
            x = _x;
            y = _y;
        }

        public void Set(int _x, int _y)
        {
            x = _x;
            y = _y;
        }
    }

    /// <summary>
    /// Walkable flags are indexed as x + y * width. Returns false when the start cell is off the
    /// map or blocked, or when no open node is left before the goal is picked. On success the cells
    /// are appended to _list, which is not cleared first.
    /// </summary>
    public bool Create(bool[] _isMapWalk, 
                       int _sx, int _sy, 
                       int _gx, int _gy,
                       int _mw, int _mh,
                       List<sPoint> _list)
    {
        AStarManager man = new AStarManager(_isMapWalk, _gx, _gy, _mw, _mh);
        Node start = man.OpenNode(_sx, _sy, 0, null);
        if (start == null) return false;
        man.AddOpenList(start);
        Node near = start;
        while (true)
        {
            // The node just expanded leaves the open list so the min-score search cannot pick it
            // again.
            man.RemoveOpenList(near);
            man.OpenAround(near);
            // A null result means every reachable cell has been expanded without reaching the
            // goal.
            near = man.GetSearchMinScoreNode();
            if (near == null) return false;
            if (near.PosX == _gx && near.PosY == _gy)
            {
                man.RemoveOpenList(near);
                near.GetPath(_list);
                break;
            }
        }
        return true;
    }

    class Node
    {
        enum eAStarState
        {
            None,
            Open,
            Close,
        }

        public int PosX;
        public int PosY;

        eAStarState  state;
        public int   Cost;
        /// <summary>
        /// Manhattan distance to the goal, set once when the node is created; for example, node
        /// (2,3) with goal (5,1) gives 3 + 2 = 5.
        /// </summary>
        int          v_cost;
        Node         parent;

        public Node(int _x, int _y)
        {
            PosX = _x;
            PosY = _y;
        }

        public int GetScore()
        {
            return Cost + v_cost;
        }

        public void CalcVirtualCost(int _gx, int _gy)
        {
            v_cost = Mathf.Abs(_gx - PosX) + Mathf.Abs(_gy - PosY);
        }

        public bool IsCheckNone()
        {
            return (state == eAStarState.None);
        }

        public void Open(Node _parent, int _cost)
        {
            state  = eAStarState.Open;
            Cost   = _cost;
            parent = _parent;
        }

        public void Close()
        {
            state = eAStarState.Close;
        }

        /// <summary>
        /// Recurses through parent links, so the list starts with the goal and ends with the start
        /// node, whose parent is null.
        /// </summary>
        public void GetPath(List<sPoint> _list)
        {
            _list.Add(new sPoint(PosX, PosY));
            if(parent != null) parent.GetPath(_list);

        }

    }

    class AStarManager
    {
        bool[]       IsMapWalk;
        int          MapWidth;
        int          MapHeight;

        List<Node>   openList;
        Dictionary<int, Node> nodePool;
        int          GoalX;
        int          GoalY;

        public AStarManager(bool[] _isMap, int _gx, int _gy, int _mw, int _mh)
        {
            IsMapWalk = null;
            IsMapWalk = _isMap;
            MapWidth  = _mw;
            MapHeight = _mh;
            openList  = new List<Node>();
            nodePool  = new Dictionary<int, Node>();
            GoalX     = _gx;
            GoalY     = _gy;
        }

        public Node GetNode(int _x, int _y)
        {
            // Row-major cell index: with width 10, cell (3,2) maps to 23.
            int idx = _y * MapWidth + _x;
            if(nodePool.ContainsKey(idx)) {
                return nodePool[idx];
            }
            Node ret = new Node(_x, _y);
            nodePool[idx] = ret;
            ret.CalcVirtualCost(GoalX, GoalY);
            return ret;
        }

        public void AddOpenList(Node _node)
        {
            openList.Add(_node);
        }

        public void RemoveOpenList(Node _node)
        {
            openList.Remove(_node);
        }

        public Node OpenNode(int _x, int _y, int _cost, Node _parent)
        {
            if(_x  < 0 || _x >= MapWidth)  return null;
            if(_y  < 0 || _y >= MapHeight) return null;
            if(!IsMapWalk[_x + _y * MapWidth]) return null;

            Node node  = GetNode(_x, _y);
            // Only never-opened cells are opened, so each cell gets its cost once, when first
            // reached, and is never given a new parent.
            if(!node.IsCheckNone()) return null;

            node.Open(_parent, _cost); 
            AddOpenList(node);

            return node;
        }

        public void OpenAround(Node _parent)
        {
            int _x = _parent.PosX;
            int _y = _parent.PosY;
            int _c = _parent.Cost + 1;
            OpenNode(_x + 1, _y, _c, _parent);
            OpenNode(_x - 1, _y, _c, _parent);
            OpenNode(_x, _y + 1, _c, _parent);
            OpenNode(_x, _y - 1, _c, _parent);
        }

        public Node GetSearchMinScoreNode()
        {
            // Starts from a large sentinel, so nodes scoring above 99999 are never chosen; an
            // empty open list yields null.
            int   min_score = 99999;
            int   min_cost  = 99999;
            Node  target = null;

            foreach (Node node in openList) {
                int score = node.GetScore();
                if(score > min_score) continue;
                // Equal scores prefer the lower Cost; a further tie keeps the node that comes
                // first in the list.
                if(score == min_score && node.Cost >= min_cost) continue;
                min_score = score;
                min_cost  = node.Cost;
                target = node;
            }
            return target;
        }
    }
}
