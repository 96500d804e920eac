/*
 * Collects metric records from callers in a thread-safe queue and posts them in gzip-compressed
 * batches from a background thread. UsingMetric should run once: it fills the OS, version, device
 * and environment fields on a one-thread scheduler and then starts the sending loop in RunLogic.
 * Report and DoReport only build a record and enqueue it, so callers never wait on the network.
 * The loop takes up to twenty records at a time, appends the shared dimensions, packs them with
 * the user id and hands them to PacketHttpSend. Exceptions are caught at almost every level, so a
 * metric failure does not reach the caller.
 */
using Wup;
using ZENTERIX;

using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Voco.Shared.Log;
using System.IO;
using System.IO.Compression;
using System.Net;
using Voco.ViewModel;


namespace Voco.Shared.Report
{
	public class Metric
	{
		MainVM mainVM;
		/// <summary>
		/// One worker thread at below-normal priority; the setup task in UsingMetric runs on it, so
		/// field collection stays off the caller's thread.
		/// </summary>
		UICore.UICoreScheduler metricScheduler = UICore.UICoreScheduler.Create(1, ThreadPriority.BelowNormal);

		/// <summary>
		/// Batch cap used by the sending loop; at this value and a 2000 ms pause per batch, 45
		/// queued records go out as 20, 20 and 5 over about six seconds.
		/// </summary>
		readonly int m_iMaxConsume = 20;
		/// <summary>
		/// Written by any thread calling Report and read only by the single loop thread started in
		/// RunLogic.
		/// </summary>
		ConcurrentQueue<MetricDetail> m_vMetrics = new ConcurrentQueue<MetricDetail>();

		/// <summary>
		/// Stays false until UsingMetric sets it, so records reported before then are queued even
		/// in a dev environment.
		/// </summary>
		bool m_bDev;

		string m_sDevice = "";
		string m_sZenterixUa = "";
		string m_sVersion = "";
		string m_sProduct = "";
		string m_sOs = "";
		string m_sCpu = "";

		string m_sDefaultMetric = "";
		string m_sReportUri = "http://stats.example";

		public Metric(MainVM main)
		{
			try {
				mainVM = main;
			} catch {
			}
		}
		
		/// <summary>
		/// Read at send time, so each record carries whatever login uid is current when its batch
		/// is built, not when it was reported.
		/// </summary>
		private long GetUid()
		{
			return mainVM.lLoginUid;
		}

		private string GetCpu()
		{
			return ManagentTools.GetCPU();
		}

		private string GetGraphics()
		{
			return ManagentTools.GetGraphicsCard();
		}

		private string GetMemory()
		{
			return ManagentTools.GetPhysicalMemory();
		}

		/// <summary>
		/// Field collection and loop start are in separate try blocks, so a failure while reading
		/// machine data still starts the loop with whatever fields were set.
		/// </summary>
		public void UsingMetric()
		{
			try {
				Task.Factory.StartNew(() => {
					try {
						m_sOs = ManagentTools.GetOsVersion();
						m_sCpu = ManagentTools.GetCPU();

						m_sDevice = ManagentTools.GetMachineId();
						m_sZenterixUa = mainVM.NetworkServer.UserId.sZenteRixUA;
						m_sVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
						m_sProduct = "pc_voco";

						// Any exception in the lines above jumps to the catch and skips the rest,
						// leaving this flag and later fields at their defaults.
						m_bDev = mainVM.bIsDevEnv;
					}
					catch {
					}

					try {
						RunLogic();
						Log.Utils.Info("Metric", "metric " + m_sVersion + " start init...", 2);
					}
					catch {
					}
				}, CancellationToken.None, TaskCreationOptions.None, metricScheduler);
			}
			catch {}
		}

		/// <summary>
		/// Starts a dedicated background thread that polls forever; IsBackground lets the process
		/// exit without stopping it.
		/// </summary>
		private void RunLogic()
		{
			new Thread(() => {
				while (true) {
					try {
						if (m_vMetrics.Count > 0) {
							int count = m_iMaxConsume;
							List<MetricDetail> vList = null;
							MetricDetail obj;
							// The decrement runs before TryDequeue, so once twenty items are taken
							// the check fails on count and no twenty-first item is dequeued and
							// dropped.
							while ((--count) >= 0 && m_vMetrics.TryDequeue(out obj)) {
								if (vList == null) {
									vList = new List<MetricDetail>();
								}
								vList.Add(obj);
							}

							// Stays null if the queue emptied between the Count check and the
							// dequeue, in which case nothing is sent.
							if (vList != null) {
								MetricDetailSet set = new MetricDetailSet();
								set.tId = mainVM.NetworkServer.UserId;
								set.vMetricDetail = new List<MetricDetail>();

								// Shared dimensions are appended after the caller's own, so each
								// record lists its caller dimensions first; empty values are
								// skipped except the uid.
								foreach (MetricDetail detail in vList) {
									if (!string.IsNullOrEmpty(m_sProduct)) {
										detail.vDimension.Add(new Dimension() { sName = "exe_pro", sValue = m_sProduct });
									}

									if (!string.IsNullOrEmpty(m_sVersion)) {
										detail.vDimension.Add(new Dimension() { sName = "exe_ver", sValue = m_sVersion });
									}

									if (!string.IsNullOrEmpty(m_sOs)) {
										detail.vDimension.Add(new Dimension() { sName = "exe_os", sValue = m_sOs });
									}

									if (!string.IsNullOrEmpty(GetCpu())) {
										detail.vDimension.Add(new Dimension() { sName = "exe_cpu", sValue = GetCpu() });
									}

									if (!string.IsNullOrEmpty(GetGraphics())) {
										detail.vDimension.Add(new Dimension() { sName = "exe_graphics", sValue = GetGraphics() });
									}

									if (!string.IsNullOrEmpty(GetMemory())) {
										detail.vDimension.Add(new Dimension() { sName = "exe_memory", sValue = GetMemory() });
									}

									// Added even when the uid is 0, e.g. before login.
									detail.vDimension.Add(new Dimension() { sName = "exe_uid", sValue = GetUid().ToString() });
									set.vMetricDetail.Add(detail);
								}

								UniPacket packet = WupHelper.MakeupPacket(set, "metric", "reportDetailV2");
								// The return value is not checked, so records in a batch whose
								// send fails are not put back in the queue.
								PacketHttpSend(packet, m_sReportUri);
							}

							// After a batch the loop waits 2 s before the next one; with an empty
							// queue it waits 8 s before checking again.
							Thread.Sleep(2000);
						}
						else {
							Thread.Sleep(8000);
						}

						Thread.Sleep(1);
					}
					catch {}
				}
			}) { IsBackground = true }.Start();
		}

		/// <summary>
		/// Wrapper that keeps any exception from DoReport away from the caller.
		/// </summary>
		public void Report(List<Tuple<string, string>> dimension, List<Tuple<string, double>> filed, string metricsName = "", bool bNow = false)
		{
			try {
				DoReport(dimension, filed, metricsName, bNow);
			} catch {}
		}

		private void DoReport(List<Tuple<string, string>> dimension, List<Tuple<string, double>> filed, string metricsName = "", bool bNow = false)
		{
			try {
				// Dev-environment reports are dropped here, before any record is built.
				if (m_bDev) {
					return;
				}

				MetricDetail detail = new MetricDetail();

				detail.sMetricName = string.IsNullOrEmpty(metricsName) ? m_sDefaultMetric : metricsName;
				// Local time in 100-nanosecond ticks since the start of year 1, not a Unix
				// timestamp.
				detail.iTS = System.DateTime.Now.Ticks;

				detail.vDimension = new List<Dimension>();
				// A null dimension or field list yields an empty list on the record rather than a
				// null one.
				if (dimension != null) {
					foreach (Tuple<string, string> item in dimension) {
						Dimension d = new Dimension();
						d.sName = item.Item1;
						d.sValue = item.Item2;

						detail.vDimension.Add(d);
					}
				}
				
				detail.vFiled = new List<Field>();
				if (filed != null) {
					foreach (Tuple<string, double> item in filed) {
						Field f = new Field();
						f.sName = item.Item1;
						f.fValue = item.Item2;

						detail.vFiled.Add(f);
					}
				}

				m_vMetrics.Enqueue(detail);
			} catch {
			}
		}

        /// <summary>
        /// Returns true only when the server answers with a positive Content-Length and a decodable
        /// packet whose default int entry is zero or more; any other outcome, including an
        /// exception, returns false.
        /// </summary>
        private bool PacketHttpSend(UniPacket pack, string uri)
		{
			bool ret = false;
			try {
				HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(uri);
				if (request == null) {
					return ret;
				}

				// Timeout is in milliseconds, so the request waits up to 5 seconds.
				request.Timeout = 5000;
				request.Method = "POST";
				// Tells the server the body is gzip-compressed, matching the GZipStream written
				// below.
				request.Headers.Add("Content-Encoding", "gzip");
				
				byte[] body = pack.Encode();
				using (Stream requestStream = request.GetRequestStream()) {
					// The GZipStream must be disposed before the request stream so the gzip
					// trailer is written into the body before it closes.
					using (GZipStream zipStream = new GZipStream(requestStream, CompressionMode.Compress)) {
						zipStream.Write(body, 0, body.Length);
					}
				}

				using HttpWebResponse response = (HttpWebResponse)request.GetResponse();
				if (response == null) {
					return ret;
				}
				
				Stream stream = response.GetResponseStream();
				if (stream == null) {
					return ret;
				}

				long resp_len = response.ContentLength;
				// A missing or zero Content-Length ends the call as a failure without reading the
				// body.
				if (resp_len <= 0) {
					return ret;
				}
				
				Byte[] respone_data = new Byte[resp_len];
				int read_count = 0, pos = 0;
				// Reads until the buffer is full or Read returns 0; if the server sends fewer
				// bytes than declared, the tail of the buffer stays zero.
				do {
					read_count = stream.Read(respone_data, pos, (int)(resp_len - pos));
					pos += read_count;
				} while (pos != resp_len && read_count != 0);

				UniPacket respone_pack = new UniPacket();
				respone_pack.Decode(respone_data, 0);

				// -1 is the default when the entry is missing, so a missing entry counts as
				// failure.
				if (respone_pack.Get<int>("", -1) >= 0) {
					ret = true;
				}
				
			} catch (Exception e) {
				Utils.Error("Metric", "error " + e.Message.ToString(), 2);
			}

			return ret;
		}
	}
}
