/*
 * Loads the friend-relation rules from config on Start: a table of evolutions per relation and a
 * boolean matrix over pairs of relations. Lookups depend on Start having run and on Stop not
 * having run since.
 */
using System.Collections.Generic;
using BaseTypes;
using Common;

namespace Models
{
    public class FriendEvolutionManager : Singleton<FriendEvolutionManager>
    {
        private Dictionary<FriendRelation, FriendEvolution> _evolutions;
        private bool[,] _phylogenyMatrix;

        public void Start()
        {
            _evolutions = Singleton<ConfigManager>.Instance.Get<Dictionary<FriendRelation, FriendEvolution>>("FriendEvolutions.json");
            _phylogenyMatrix = Singleton<ConfigManager>.Instance.Get<bool[,]>("FriendPhylogenyMatrix.json");
        }

        public void Stop()
        {
            _evolutions.Clear();
            _phylogenyMatrix = null;
        }

        /// <summary>
        /// Returns null for a relation that has no configured evolution.
        /// </summary>
        public FriendEvolution GetEvolution(FriendRelation relation)
        {
            if (_evolutions.TryGetValue(relation, out var evolution))
                return evolution;

            return null;
        }

        /// <summary>
        /// Relation values below 0 or at or above FriendRelation.Count return false before the
        /// matrix is touched; an in-range pair reads row relation1, column relation2, so the order
        /// of the arguments can matter.
        /// </summary>
        public bool CheckPhylogeny(FriendRelation relation1, FriendRelation relation2)
        {
            return (int)relation1 >= 0 && (int)relation1 < (int)FriendRelation.Count
                && (int)relation2 >= 0 && (int)relation2 < (int)FriendRelation.Count
                && _phylogenyMatrix[(int)relation1, (int)relation2];
        }
    }
}
