using System.Threading;

namespace SpaceTime.DataModel
{
	/// <summary>The thread created by the data adapter, used to perform lazy score computation.</summary>
	internal class ScoreUpdater
	{
        private SpaceTimeDataAdapterImpl _dataAdapter;
        private int _delay;

        /// <summary>
        /// delay is used as milliseconds as given, unlike BackupUpdater, which takes seconds.
        /// </summary>
        public ScoreUpdater(SpaceTimeDataAdapterImpl dataAdapter, int delay)
        {
            _dataAdapter = dataAdapter;
            _delay = delay;
        }

        public void Run()
        {
			while (true) {
                Thread.Sleep(_delay);

				if (_dataAdapter.ScoreUpdateRequired == true) {
					// The flag is cleared before computing, so a change made during UpdateScore
					// sets it again and causes another pass.
					_dataAdapter.ScoreUpdateRequired = false;	
					_dataAdapter.UpdateScore();
				}
            }
        }
	}
}
