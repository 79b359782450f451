using System;
using System.Xml;
using System.IO;
using System.Xml.XPath;
using System.Collections.Generic;
using WelviTro.QuaraVo;
using WelviTro.FsFsdb.Properties;
using WelviTro.FsGeo;
using System.Security.Cryptography;

namespace WelviTro.FsFsdb
{
	public partial class Fsdb
	{
		public void SetXmlDocumentEventHandlers(bool on)
		{
			// Handlers are always removed first, so calling this twice with true does not
			// subscribe them twice.
			_xdoc.NodeInserting -= new XmlNodeChangedEventHandler(_xdoc_Changing);
			_xdoc.NodeChanging -= new XmlNodeChangedEventHandler(_xdoc_Changing);
			_xdoc.NodeRemoving -= new XmlNodeChangedEventHandler(_xdoc_Changing);
			_xdoc.NodeInserted -= new XmlNodeChangedEventHandler(_xdoc_Changed);
			_xdoc.NodeChanged -= new XmlNodeChangedEventHandler(_xdoc_Changed);
			_xdoc.NodeRemoved -= new XmlNodeChangedEventHandler(_xdoc_Changed);
			if (on)
			{
				_xdoc.NodeInserted += new XmlNodeChangedEventHandler(_xdoc_Changed);
				_xdoc.NodeChanged += new XmlNodeChangedEventHandler(_xdoc_Changed);
				_xdoc.NodeRemoved += new XmlNodeChangedEventHandler(_xdoc_Changed);
				_xdoc.NodeInserting += new XmlNodeChangedEventHandler(_xdoc_Changing);
				_xdoc.NodeChanging += new XmlNodeChangedEventHandler(_xdoc_Changing);
				_xdoc.NodeRemoving += new XmlNodeChangedEventHandler(_xdoc_Changing);
			}
		}

		/// <summary>
		/// Changing event that occures before the actual change.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _xdoc_Changing(object sender, XmlNodeChangedEventArgs e)
		{
			// A read-only document throws before any change to a node that is part of the tree.
			// Detached nodes can still be built.
			if (_xdoc_readonly && IsNodeRooted(e))
			{
				throw new ApplicationException("xml document is read only.");
            }
		}
		/// <summary>
		/// Changed event that occurs after the actual change.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _xdoc_Changed(object sender, XmlNodeChangedEventArgs e)
		{
			// Structure elements created on demand by the XE_ lookups do not mark the document
			// changed.
			if (_disable_changed_handler)
			{
				return;
			}
			if (IsNodeRooted(e))
			{
				// Only changes inside the document tree clear the saved flag and raise
				// Fsdb_changed.
				this.Xdoc_saved = false;
				if (this.Fsdb_changed != null)
				{
					Fsdb_changed(this, new EventArgs());
				}
			}
			return;
		}

		/// <summary>
		/// Determine if the node affected by the event is a descendent of the XmlDocument.
		/// XmlDocumentFragments and XmlAttributes aren't descendants of the XmlDocument.
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		private static bool IsNodeRooted(XmlNodeChangedEventArgs e)
		{
			bool ret = false;
			if (e.Node.NodeType == XmlNodeType.Document)
			{
				ret = true;
			}
			else
			{
				// On remove, the old parent decides whether the node was in the tree. Otherwise
				// the new parent decides.
				if (e.Action == XmlNodeChangedAction.Remove)
				{
					ret = IsNodeRooted(e.OldParent);
				}
				else
				{
					ret = IsNodeRooted(e.NewParent);
				}
			}
			return ret;
		}

		/// <summary>
		/// Determine if an accessor class node is rooted in the Xmldocument.
		/// </summary>
		/// <param name="xn"></param>
		/// <returns></returns>
		static private bool IsNodeRooted(XmlNode xn)
		{
			if (xn == null)
			{
				return false;
			}

			if (xn.NodeType == XmlNodeType.Document)
			{
				return true;
			}
			
			if (xn.NodeType == XmlNodeType.Attribute)
			{
				// An attribute has no parent node, so its owner element is walked instead.
				xn = ((XmlAttribute)xn).OwnerElement;
			}

			if (xn == null)
			{
				return false;
			}

			XmlDocument xd = xn.OwnerDocument;

			while ((xn != null) && (xn != xd))
			{
				xn = xn.ParentNode;
			}

			return xn == xd;
		}

		/// <summary>
		/// SHA-256 hash of the file's raw bytes.
		/// </summary>
		private static byte[] ComputeContentHash(string path)
		{
			// FileShare.ReadWrite lets the hash be taken while another program still has the file
			// open for writing.
			using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var sha = SHA256.Create())
			{
				return sha.ComputeHash(fs);
			}
		}

		private static bool ContentHashesEqual(byte[] a, byte[] b)
		{
			// A null hash on either side never counts as equal, so a missing baseline always
			// forces the conflict path.
			if (a == null || b == null || a.Length != b.Length) return false;
			for (int i = 0; i < a.Length; i++)
			{
				if (a[i] != b[i]) return false;
			}
			return true;
		}

		private void Save(string fsdb_path, bool overwrite)
		{
			// A null or empty path means saving over the file this instance came from. Only this
			// branch checks for external changes. An explicit path only respects the overwrite
			// flag.
			if (fsdb_path == null || fsdb_path.Length == 0)
			{
				fsdb_path = _fsdb_path;
				if (!File.Exists(fsdb_path))
				{
					throw new SaveFsdbException("Need a filename when saving fsdb first time.");
				}

				// The file on disk may have changed since we last loaded or saved
				// it. Refuse to silently clobber that edit.
				DateTime current = File.GetLastWriteTimeUtc(fsdb_path);
				// An exact compare of the write time is used. Any difference, earlier or later,
				// triggers the content check.
				if (current.CompareTo(_last_save_time_utc) != 0)
				{
					// The modification time moved but the content may be unchanged.
					// If the bytes are identical, accept and re-baseline.
					byte[] diskHash = ComputeContentHash(fsdb_path);
					// When the file was only touched and the bytes still equal the last load or
					// save, the new write time becomes the baseline and saving proceeds. If no
					// hash is known, ContentHashesEqual returns false and the save is refused.
					if (ContentHashesEqual(diskHash, _last_save_content_hash))
					{
						_last_save_time_utc = current;
					}
					else
					{
						throw new FsdbExternalConflictException(
							"The file was changed by another program since it was last loaded or saved.");
					}
				}
			}
			else
			{
				if (!overwrite && File.Exists(fsdb_path))
				{
					throw new SaveFsdbException("File already exists. Please provide another name.");
				}
			}

			try
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				settings.IndentChars = "  ";
				settings.Encoding = System.Text.Encoding.UTF8;
				using (XmlWriter xw = XmlWriter.Create(fsdb_path, settings))
				{
					_xdoc.Save(xw);
				}
				// The saved flag, path, time and hash are updated only after the write completed,
				// so a failed write leaves the previous baseline in place.
				Xdoc_saved = true;
				_fsdb_path = fsdb_path;
				// The time and hash are read back from disk after writing, so the next Save
				// compares against exactly what this instance wrote.
				_last_save_time_utc = File.GetLastWriteTimeUtc(fsdb_path);
				_last_save_content_hash = ComputeContentHash(fsdb_path);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(String.Format("FsDb.Save(string fsdb_path): Error saving to '{0}'", fsdb_path), ex);
			}
		}
	
		//===========================
		// DOM Handlers
		//===========================
		
		/// <summary>
		/// Locate and return the <c>FsCompetition</c> element in a <c>Fsdb</c> document.
		/// </summary>
		/// <returns>Returns the <c>FsCompetition</c> element. (All <c>Fsdb</c> documents must have one.)</returns>
		public XmlElement XE_FsCompetition()
		{
			string xpath = "Fs/FsCompetition";
			XmlNodeList nl = this.Xdoc.SelectNodes(xpath);
			
			// The document must have exactly one Fs/FsCompetition, otherwise every accessor here
			// throws.
			if (nl.Count > 1)
			{
				throw new ApplicationException(string.Format("More than one match found.\r\n{0}", xpath));
			}
			
			if (nl.Count == 0)
			{
				throw new ApplicationException(String.Format("No match found.\r\n{0}", xpath));
			}
			
			return nl[0] as XmlElement;
		}

		/// <summary>
		/// Locate and return the <c>FsTasks</c> element. If the task element does not
		/// exist create it and append it to the <c>FsCompetition</c> element.
		/// </summary>
		/// <returns>The outermost <c>FsTasks</c> element.</returns>
		public XmlElement XE_FsTasks()
		{
			XmlElement xe = null;
			XmlElement xe_comp = this.XE_FsCompetition();

			string xpath = "FsTasks";
			XmlNodeList nl = xe_comp.SelectNodes(xpath);
			if (nl.Count > 1)
			{
				throw new ApplicationException("'" + xpath + "' did not return a single node");
			}
			if (nl.Count == 0)
			{
				this._disable_changed_handler = true;
				xe = xe_comp.AppendChild(
					xe_comp.OwnerDocument.CreateElement("FsTasks")) as XmlElement;
				this._disable_changed_handler = false;
			}
			else
			{
				xe = nl[0] as XmlElement;
			}
				
			return xe;
		}

		/// <summary>
		/// Locate and return the <c>FsParticipants</c> element. If the element does not
		/// exist then create it and append it to the <c>FsCompetition</c> element.
		/// </summary>
		/// <returns>The outermost <c>FsParticipants</c> element.</returns>
		public XmlElement XE_FsParticipants()
		{
			XmlElement xe = null;
			XmlElement xe_comp = this.XE_FsCompetition();

			string xpath = "FsParticipants";
			XmlNodeList nl = xe_comp.SelectNodes(xpath);
			if (nl.Count > 1)
			{
				throw new ApplicationException("'" + xpath + "' did not return a single node");
			}
			if (nl.Count == 0)
			{
				this._disable_changed_handler = true;
				xe = xe_comp.AppendChild(
					xe_comp.OwnerDocument.CreateElement("FsParticipants")) as XmlElement;
				this._disable_changed_handler = false;
			}
			else
			{
				xe = nl[0] as XmlElement;
			}
			return xe;
		}
		
		/// <summary>
		/// Locate and return the specified <c>FsParticipant</c> element or create
		/// it if it doesn't exist.
		/// </summary>
		/// <param name="participant_id"></param>
		/// <param name="create">If <c>true</c> create the element if it doesn't exist.
		/// The element is inserted into the bottom of the competition <c>FsParticipants</c>
		/// element.</param>
		/// <returns>Returns an XmlElement of the <c>FsParticipant</c> or <c>null</c> if
		/// <c>create=false</c> and no element exists</returns>
		public XmlElement XE_FsParticipant(int participant_id, bool create)	
		{
			XmlElement xe = null;
			
			XmlElement xe_ps = XE_FsParticipants();
			string xpath = "FsParticipant[@id='" + participant_id.ToString() + "']";
			XmlNodeList nl = xe_ps.SelectNodes(xpath);
			
			if ((nl != null) && (nl.Count > 1))
			{
				throw new ApplicationException("'" + xpath + "' did not return a single node");
			}
			
			if ((nl != null) && (nl.Count == 1))
			{
				xe = nl[0] as XmlElement;
			}
			else if (create)
			{
				// Creating the participant raises the change event, unlike the container elements
				// created in the lookups.
				xe = xe_ps.AppendChild(this.Xdoc.CreateElement("FsParticipant")) as XmlElement;
				xe.SetAttribute("id", participant_id.ToString());
			}
			return xe;
		}

		/// <summary>
		/// Locate and return the specified FsTask element.
		/// </summary>
		/// <param name="task_id">The id of the task to locate.</param>
		/// <returns>The <c>FsTask</c> element or <c>null</c> if it wasn't found.</returns>
		public XmlElement XE_FsTask(int task_id)
		{
			XmlElement xe = null;
			XmlElement xe_ts = this.XE_FsTasks();
			string xpath = "FsTask[@id='" + task_id.ToString() + "']";
			XmlNodeList nl = xe_ts.SelectNodes(xpath);

			if (nl.Count > 1)
			{
				throw new ApplicationException("'" + xpath + "' did not return a single node");
			}
			if (nl.Count == 1)
			{
				xe = nl[0] as XmlElement;
			}
			return xe;
		}

		/// <summary>
		/// Locate and return the <c>FsParticipants</c> element for the specified task. If the element does not
		/// exist then create it and append it to the <c>FsTask</c> element.
		/// </summary>
		/// <param name="task_id"></param>
		/// <returns>Returns the <c>FsParticipants</c> element.</returns>
		public XmlElement XE_FsParticipants(int task_id)
		{
			XmlElement xe = null;
			// A missing task throws here, so the task participant lookups never return null for an
			// unknown task.
			XmlElement xe_ts = this.XE_FsTask(task_id);
			if (xe_ts == null)
			{
				throw new ApplicationException("Task with id " + task_id.ToString() + " not found.");
			}
			
			string xpath = "FsParticipants";
			XmlNodeList nl = xe_ts.SelectNodes(xpath);
			if (nl.Count > 1)
			{
				throw new ApplicationException("'" + xpath + "' did not return a single node");
			}
			if (nl.Count == 0)
			{
				this._disable_changed_handler = true;
				xe = xe_ts.AppendChild(
					xe_ts.OwnerDocument.CreateElement("FsParticipants")) as XmlElement;
				this._disable_changed_handler = false;
			}
			else
			{
				xe = nl[0] as XmlElement;
			}
			return xe;
		}


		/// <summary>
		/// Retrive the <c>FsParticipant</c> element for the participant with task and participant id
		/// or create if neccessary - if cretae = true...
		/// </summary>
		/// <param name="task_id"></param>
		/// <param name="participant_id"></param>
		/// <param name="create"></param>
		/// <returns></returns>
		public XmlElement XE_FsParticipant(int task_id, int participant_id, bool create)
		{
			XmlElement xe = null;
			XmlElement xe_ps = this.XE_FsParticipants(task_id);
			string xpath = "FsParticipant[@id='" + participant_id.ToString() + "']";
			XmlNodeList nl = xe_ps.SelectNodes(xpath);
			
			if ((nl != null) && (nl.Count > 1))
			{
				throw new ApplicationException("'" + xpath + "' did not return a single node");
			}
			
			if ((nl != null) && (nl.Count == 1))
			{
				xe = nl[0] as XmlElement;
			}
			else if (create)
			{
				xe = xe_ps.AppendChild(this.Xdoc.CreateElement("FsParticipant")) as XmlElement;
				xe.SetAttribute("id", participant_id.ToString());
			}
			return xe;
		}
	}
}
