namespace SpaceTime.DataModel
{
	/// <summary>Listens to changes made to the world state and responds by requesting updated score
	/// computation and a backup after the nodes have changed.</summary>
	internal class ScoreUpdateListener: ChangeListener, Ch.Elca.Iiop.Idl.IIdlEntity
    {
		/// <summary>
		/// Changed and added nodes both mark score and backup as stale for the polling threads.
		/// </summary>
		public void WorldStateNodeChanged(SpaceTimeNode node, NodeChangeSummary changeSummary) {
			((SpaceTimeDataAdapterImpl)node.GetAdapter()).ScoreUpdateRequired = true;
			((SpaceTimeDataAdapterImpl)node.GetAdapter()).BackupRequired = true;
		}
		public void WorldStateNodeAdded(SpaceTimeNode node) {
			((SpaceTimeDataAdapterImpl)node.GetAdapter()).ScoreUpdateRequired = true;
			((SpaceTimeDataAdapterImpl)node.GetAdapter()).BackupRequired = true;
		}

		/// <summary>
		/// Score callbacks do nothing, so a score update never raises either flag.
		/// </summary>
		public void WorldStateGlobalScoreUpdated(double score) {}
		public void WorldStateNodeScoreUpdated(string nodeId, double score) {}
    }
}
