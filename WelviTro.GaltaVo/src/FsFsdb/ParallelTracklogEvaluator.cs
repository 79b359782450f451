/*
 * Evaluates participant tracklogs concurrently on the thread pool, with a semaphore capping how
 * many run at once at one fewer than the processor count, minimum one. Each worker computes its
 * analysis without locking. It then commits the result, collects errors and bumps the completed
 * count under one shared lock, so commits never overlap. An in-flight counter, a dispatch-complete
 * flag and a ManualResetEvent together let the calling thread block until every dispatched worker
 * has finished, including after cancellation stops dispatch early. The return value tells whether
 * any commit marked the task dirty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using WelviTro.FsFsdb;
using WelviTro.QuaraVo.Progress;
using WelviTro.IfSfInterface;

namespace WelviTro.FsFsdb
{ 
    public static class ParallelTracklogEvaluator
    {
        /// <summary>
        /// Runs evaluation for all participant requests in parallel, committing results one at a time under the fsdb lock.
        /// </summary>
        public static bool Run(
            ISf sf,
            int taskId,
            string taskTracklogFolderPath,
            FsTaskDefinition taskDefinition,
            FsTaskState taskState,
            Fsdb fsdb,
            IList<ParticipantEvalRequest> requests,
            ProgressWorker progressWorker,
            string progressFormat,
            out List<string> errors,
            out bool wasCancelled,
            out double avgCommitMs,
            out int maxDegreeUsed,
            bool measureCommitTime)

        {
            // Example: with 8 logical processors up to 7 evaluations run together; on a
            // single-processor machine the limit is 1.
            int maxDegree = Math.Max(1, Environment.ProcessorCount - 1);
            maxDegreeUsed = maxDegree;
            // Initial and maximum counts both equal maxDegree, so the first maxDegree WaitOne
            // calls pass at once and each later one waits for a worker's Release.
            var semaphore = new Semaphore(maxDegree, maxDegree);
            var fsdbLock = new object();
            bool taskIsDirty = false;
            int completedCount = 0;
            int inFlightCount = 0;
            bool dispatchComplete = false;
            var errorList = new List<string>();
            // The caller receives the same list the workers append to; appends happen under
            // fsdbLock, and Run returns only after the wait below.
            errors = errorList;
            wasCancelled = false;
            int totalRequests = requests.Count;
            long totalCommitTicks = 0L;
            int commitCount = 0;

            using (var allDone = new ManualResetEvent(false))
            {
                var latchLock = new object();

                for (int i = 0; i < requests.Count; i++)
                {
                    // Honour cancellation before dispatching more work.
                    if (progressWorker != null && progressWorker.CancellationPending)
                    {
                        wasCancelled = true;
                        break;
                    }

                    semaphore.WaitOne();

                    // Counting before queuing keeps the counter matched with the decrement each
                    // worker performs in its finally block.
                    lock (latchLock) { inFlightCount++; }

                    // Copied into a loop-local variable so each delegate captures its own request
                    // rather than the shared loop index.
                    var capturedReq = requests[i];
                    bool dispatched = false;

                    try
                    {
                    ThreadPool.QueueUserWorkItem(delegate(object state)
                    {
                        try
                        {
                            // Phase 1: compute without writing results.
                            var analysis = sf.EvaluateTracklog(
                                taskId,
                                taskTracklogFolderPath,
                                taskDefinition,
                                taskState,
                                capturedReq.ParticipantId,
                                capturedReq.Note);

                            // Phase 2: commit under the global lock, then update progress.
                            Stopwatch commitSw = measureCommitTime ? new Stopwatch() : null;
                            // The stopwatch starts before the lock is taken, so the measured time
                            // includes waiting for other commits as well as the commit itself.
                            if (measureCommitTime) commitSw.Start();
                            int done;
                            lock (fsdbLock)
                            {
                                // OR-assignment makes taskIsDirty true once any commit returns
                                // true, and it never reverts to false.
                                taskIsDirty |= sf.CommitTracklogResult(taskId, fsdb, analysis);
                                if (measureCommitTime) commitSw.Stop();

                                if (analysis.Errors.Count > 0)
                                    errorList.AddRange(analysis.Errors);

                                completedCount++;
                                // done is read under the lock so the progress report uses this
                                // worker's own completion number even if others finish meanwhile.
                                done = completedCount;
                            }
                            if (measureCommitTime)
                            {
                                Interlocked.Add(ref totalCommitTicks, commitSw.ElapsedTicks);
                                Interlocked.Increment(ref commitCount);
                            }
                            if (progressWorker != null)
                            {
                                // Integer percentage: 3 of 8 done gives 300 / 8 = 37.
                                // totalRequests is nonzero here, since a worker exists only if the
                                // loop ran.
                                int pct = (done * 100) / totalRequests;
                                progressWorker.ReportProgress(pct, string.Format(progressFormat, done, totalRequests));
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing participant is recorded as an error and counted as
                            // completed, without a progress report, and the other workers carry
                            // on.
                            lock (fsdbLock)
                            {
                                errorList.Add("[Participant " + capturedReq.ParticipantId + "] Unexpected error: " + ex.ToString());
                                completedCount++;
                            }
                        }
                        finally
                        {
                            // Phase 3: release and signal if last.
                            semaphore.Release();
                            // The worker that drops the count to zero after dispatch has finished
                            // sets allDone; while dispatch is still running, the main thread
                            // handles that case instead.
                            lock (latchLock)
                            {
                                inFlightCount--;
                                if (inFlightCount == 0 && dispatchComplete)
                                    allDone.Set();
                            }
                        }
                    }, null);
                    dispatched = true;
                    }
                    finally
                    {
                        // If QueueUserWorkItem throws, no worker will run, so the slot and the
                        // in-flight count are given back here and the exception then leaves Run.
                        if (!dispatched)
                        {
                            semaphore.Release();
                            lock (latchLock)
                            {
                                inFlightCount--;
                                if (inFlightCount == 0 && dispatchComplete)
                                    allDone.Set();
                            }
                        }
                    }
                }

                // Signal that all work has been dispatched; if nothing is in flight any more, set allDone here.
                lock (latchLock)
                {
                    dispatchComplete = true;
                    // Covers the case where every worker finished before this point or none were
                    // dispatched, such as an empty request list or immediate cancellation.
                    if (inFlightCount == 0)
                        allDone.Set();
                }

                // Phase 4: wait for all workers to finish.
                allDone.WaitOne();
            }
            // Mean ticks per commit divided by ticks per millisecond; for example, a Frequency of
            // 10,000,000 and an average of 25,000 ticks give 2.5 ms. Without measurement
            // commitCount stays 0 and the result is 0.
            avgCommitMs = commitCount > 0
                ? (totalCommitTicks / (double)commitCount) / ((double)Stopwatch.Frequency / 1000.0)
                : 0.0;
            return taskIsDirty;
        }
    }
}
