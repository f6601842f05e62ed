/*
 * Flood-fills a region of a shared colour array on background threads. Run starts a first worker
 * at the tapped pixel. Each worker paints a pixel, then either queues its matching neighbours or,
 * when the queue is long, starts another worker at that neighbour. Workers drain the shared queue
 * until it is empty and then leave the pool, and the worker that empties the pool fires
 * onFillComplete on its own thread. Where both locks are held, the pool lock is taken before the
 * queue lock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

public class FillTask
{
	/// <summary>
	/// Upper bound on live workers, checked before spawning; the first worker counts toward it.
	/// </summary>
	private static int THREAD_POOL_SIZE = 8;

	protected Queue<Coord> _positionsToProcess;
	protected TextureWorkingData _workingData;
	protected TextureWorkingData _maskData;

	protected Color _colorToReplace;
	protected Color _zoneColor;
	protected Color _colorToSet;

	protected List<FillWorker> _workersPool = new List<FillWorker>();
	internal SimpleCallback onFillComplete;

	public FillTask()
	{

	}

	/// <summary>
	/// TextureWorkingData is a struct, so it is copied here, but the copy shares the caller's color
	/// array. Workers paint straight into that array, which lets the caller show progress while
	/// they run.
	/// </summary>
	internal void Run(ref TextureWorkingData a_workData, TextureWorkingData a_maskData, Coord a_center, Color a_colorToReplace, Color a_newColor, Color a_zoneColor)
	{
		_positionsToProcess = new Queue<Coord> ();
		_workingData = a_workData;
		_maskData = a_maskData;
		_colorToReplace = a_colorToReplace;
		_colorToSet = a_newColor;
		_zoneColor = a_zoneColor;
		// The constructor registers the worker and starts its thread, so Run returns at once.
		new FillWorker(this, a_center);	//Add first worker
	}

	/// <summary>
	/// Runs on each worker's thread as it ends; the callback fires inside the pool lock once the
	/// last worker has removed itself.
	/// </summary>
	protected void OnWorkerComplete (FillWorker a_worker)
	{
		lock (_workersPool)
		{
			_workersPool.Remove (a_worker);
			if (_workersPool.Count == 0 && onFillComplete != null)
			{
				onFillComplete ();
			}
		}
	}

	protected class FillWorker
	{
		protected FillTask _task;
		protected Coord _startCoord;
		protected bool _shouldRun;
		protected Thread _thread;
		/// <summary>
		/// Reused for every neighbour. Coord is a struct, so QueueNewCoordToExplore receives a copy
		/// and already-queued entries are unaffected.
		/// </summary>
		protected Coord _nextPos = new Coord();

		internal FillWorker(FillTask a_task, Coord a_startCoord)
		{
			_task = a_task;

			lock (_task._workersPool)	//On doit vérouiller l'accès à cette liste pour être sûr de ne pas avoir d'effet de bords.
			{
				_task._workersPool.Add (this);
			}
			// The worker is registered before its thread starts, so the pool cannot look empty
			// while this worker is still pending.
			_shouldRun = true;
			_startCoord = a_startCoord;
			_thread = new Thread (Work);
			_thread.Start ();
		}

		void Work()
		{
			SeekAndFill (_startCoord);
			_task.OnWorkerComplete (this);
		}

		/// <summary>
		/// Clears the flag that SeekAndFill checks between positions, so the worker ends after its
		/// current pixel and still reports completion.
		/// </summary>
		internal void Stop()
		{
			_shouldRun = false;
		}

		void SeekAndFill(Coord a_center)
		{
			ExplorePosition (a_center);
			while (_shouldRun)
			{
				Coord position;
				lock (_task._positionsToProcess)
				{
					if (_task._positionsToProcess.Count > 0)
					{
						position = _task._positionsToProcess.Dequeue ();
					}
					else
					{
						// An empty queue ends this worker even if others are still adding
						// positions; those workers keep draining the queue themselves.
						break;
					}
				}
				ExplorePosition (position);
			}
		}

		void ExplorePosition(Coord a_center)
		{
			// A pixel that already has the new colour, or whose mask alpha is zero, is neither
			// painted nor expanded. This also ends the walk for a pixel that was queued more than
			// once.
			if (_task._workingData.GetColorAtCoord (a_center) == _task._colorToSet || _task._maskData.GetColorAtCoord(a_center).a == 0)
			{
				return;
			}
			_task._workingData.SetColorAtCoord (a_center, _task._colorToSet);
		
			//Pixel du haut
			_nextPos.x = a_center.x;
			_nextPos.y = a_center.y + 1;
			if (_nextPos.y < _task._workingData.height)
			{
				QueueNewCoordToExplore (_nextPos);
			}
			//Pixel de droite
			_nextPos.x = a_center.x + 1;
			_nextPos.y = a_center.y;
			if (_nextPos.x < _task._workingData.width)
			{
				QueueNewCoordToExplore (_nextPos);
			}
			//Pixel du bas
			_nextPos.x = a_center.x;
			_nextPos.y = a_center.y - 1;
			if (_nextPos.y >= 0)
			{
				QueueNewCoordToExplore (_nextPos);
			}
			//Pixel de gauche
			_nextPos.x = a_center.x - 1;
			_nextPos.y = a_center.y;
			if (_nextPos.x >= 0)
			{
				QueueNewCoordToExplore (_nextPos);
			}
		}

		private void QueueNewCoordToExplore (Coord nextPos)
		{
			// A neighbour is queued only if it still holds the colour being replaced, as
			// TextureComparator judges it, and lies inside the mask. When the zone colour has
			// nonzero alpha, it must also carry that zone colour in the mask.
			if (!TextureComparator.AreSameColors (_task._workingData.GetColorAtCoord (nextPos), _task._colorToReplace))
			{
				return;
			}
			if (_task._maskData.GetColorAtCoord (nextPos).a == 0)
			{
				return;
			}

			if (_task._zoneColor.a !=0 && !TextureComparator.AreSameColors (_task._maskData.GetColorAtCoord (nextPos), _task._zoneColor))
			{
				return;
			}

			// A new thread is spawned only when the queue holds over 50 positions and fewer than 8
			// workers exist; otherwise the position is queued. The pool stays locked from the check
			// to the spawn, so two workers cannot both pass it.
			lock (_task._workersPool)
			{
				if (_task._workersPool.Count < FillTask.THREAD_POOL_SIZE && _task._positionsToProcess.Count > 50)
				{
					new FillWorker (_task, nextPos);
				}
				else
				{
					lock (_task._positionsToProcess)
					{
						_task._positionsToProcess.Enqueue (nextPos);
					}
				}
			}
		}
		
	}
}
