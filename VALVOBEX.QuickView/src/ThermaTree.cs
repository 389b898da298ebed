namespace VALVOBEX.QuickView
{
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.ComponentModel;
using Microsoft.Win32;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using UltraTree_Drag_and_Drop_CS;
	/// <summary>
	/// Summary description for ThermaTree.
	/// </summary>
	public class ThermaTree : Infragistics.Win.UltraWinTree.UltraTree
	{
		const string REGKEY_T3_MAP = "SOFTWARE\\VALVOBEX Systems\\TeldaVo Connect\\Map";
		const string DRIVELETTERS = "ZYXWVUTSRQPONMLKJIHGFEDCBA";

		public delegate void SelectedFolderRenamedEventHandler(object sender, RenamedEventArgs e);
		public delegate void CameraFolderModifiedEventHandler(object sender, EventArgs e);
		public event SelectedFolderRenamedEventHandler SelectedFolderRenamed;
		public event CameraFolderModifiedEventHandler CameraFolderModified;
		private delegate void DelegateDoFileOperation(DragDropEffects effects, string destFolder, Array files);

		private UltraToolbarsManager toolbarsManager;
		private TeldaVoera camera;
		private DelegateDoFileOperation m_DelegateDoFileOperation;
		private UltraTreeNode nodeTreeRoot;
		private UltraTreeNode nodeMyPictures;
		private string myPictures;
		private string myShortcuts;
		private System.ComponentModel.Container components = null;
		private ArrayList fileSystemWatchers = new ArrayList();
		private System.Timers.Timer expandTimer;
		private TreeDrawFilter drawFilter = new TreeDrawFilter();
		private UltraTreeNode expandNode = null;
		private string strCurrPath = "";
			
		/// <summary>
		/// Constructor
		/// </summary>
		public ThermaTree()
		{
			try
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();
				this.DrawFilter = drawFilter;
				drawFilter.Invalidate += new EventHandler(this.InvalidateDrawFilter);
				drawFilter.QueryStateAllowedForNode += new TreeDrawFilter.QueryStateAllowedForNodeEventHandler(this.QueryDrop);

				m_DelegateDoFileOperation = new DelegateDoFileOperation(this.DoFileOperation);
				expandTimer = new System.Timers.Timer();
				expandTimer.SynchronizingObject = this;
				this.components.Add(expandTimer);
				expandTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.expandTimer_Elapsed);
				expandTimer.Interval = 1000;								
			}
			catch
			{
				;
			}
		}

		private void expandTimer_Elapsed(object source, System.Timers.ElapsedEventArgs e)
		{
			// The timer raises Elapsed on the tree's thread (its SynchronizingObject); every
			// BeginUpdate has its EndUpdate in finally, whether or not a node was pending.
			this.BeginUpdate();
			try
			{
				if (this.expandNode != null)
				{
					this.expandNode.Expanded = true;					
					expandTimer.Enabled = false;
					this.expandNode = null;
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}

		/// <summary>
		/// Property
		/// </summary>
		public Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager
		{
			set
			{
				toolbarsManager = value;
			}
		}
		/// <summary>
		/// Dispose() override
		/// </summary>
		/// <param name="disposing">bool</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
			// Finalization is suppressed after the base class has released its resources.
			GC.SuppressFinalize(this);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (this.IsDisposed)
			{
				throw new ObjectDisposedException(this.ToString());
			}
			try
			{
				// Important so that OnMouseUp works properly
				base.OnMouseDown(e);				
				if(e.Button == MouseButtons.Right)
				{
					// Get node at this point (so we can offer node specific ops)
					UltraTreeNode node = this.GetNodeFromPoint(new Point(e.X, e.Y));
					if (node == null)
					{
						return;
					}
					node.Selected = true;
					this.ActiveNode = node;

					PopupMenuTool menu = null;

					if (node.IsRootLevelNode)
					{
						menu = (PopupMenuTool)toolbarsManager.Tools["RootNode"];
					}
					else if (IsCameraNode(node))
					{
						menu = (PopupMenuTool)toolbarsManager.Tools["CameraNode"];
					}
					else if (node.Parent.IsRootLevelNode)
					{
						menu = (PopupMenuTool)toolbarsManager.Tools["ShortcutNode"];
						// The My Pictures entry uses the shortcut menu, but it cannot be removed.
						if ((int)node.Override.NodeAppearance.Image == (int)ThermaTreeImages.MyPictures)
						{
							menu.Tools["RemoveImageShortcut"].SharedProps.Enabled = false;
						}
						else
						{
							menu.Tools["RemoveImageShortcut"].SharedProps.Enabled = true;
						}
					}
					else
					{						
						menu = (PopupMenuTool)toolbarsManager.Tools["FolderNode"];
					}
					// Whatever kind of pop-up menu it is, display it
					menu.ShowPopup(this.PointToScreen(new Point(e.X, e.Y)), this);
				}
			}
			catch 
			{
				;
			}
		}
		protected override void OnBeforeExpand(CancelableNodeEventArgs e)
		{
			try
			{
				base.OnBeforeExpand (e);	
				if (e.TreeNode.HasNodes)
				{
					// Each visible child is filled one level ahead of time so it shows an expand
					// indicator before the user opens it.
					int i = e.TreeNode.Nodes.Count;
					for (int k = 0; k < i; k++)
					{
						UltraTreeNode node = e.TreeNode.Nodes[k];
						this.FindSubFolders(node, false);
					}
				}
			}
			catch
			{
				;
			}
		}
		protected override void OnDragEnter(DragEventArgs e)
		{
			if (this.IsDisposed)
			{
				throw new ObjectDisposedException(this.ToString());
			}
			this.SetDropEffect(e);
		}
		protected override void OnDragOver(DragEventArgs e)
		{
			if (this.IsDisposed)
			{
				throw new ObjectDisposedException(this.ToString());
			}
			this.SetDropEffect(e);
			base.OnDragOver(e);
		}
		protected void SetDropEffect(DragEventArgs e)
		{
			bool bCrossVolume = false;
			// Get the data \ drop format in question
			if(e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				Point point = this.PointToClient( new Point(e.X, e.Y));
				UltraTreeNode treeNode = this.GetNodeFromPoint(point);
				
				if (treeNode == null)
				{
					e.Effect = DragDropEffects.None;
					this.drawFilter.ClearDropHighlight();
					this.expandNode = null;
					this.expandTimer.Enabled = false;
				}
				// dropping on the root is not allowed
				else if (treeNode.Equals(this.nodeTreeRoot))
				{
					e.Effect = DragDropEffects.None;
					this.expandNode = null;
					this.expandTimer.Enabled = false;
				}
				else
				{
					drawFilter.SetDropHighlightNode(treeNode, point);
					
					string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
					if (files.Length > 0)
					{
						string destPath;
						string sourcePath;
						// Only the first dropped file decides whether the drop crosses volumes;
						// with several sources on different drives the rest are judged by that
						// one.
						destPath = Path.GetPathRoot(treeNode.Tag.ToString());
						sourcePath = Path.GetPathRoot(files[0]);
						if (String.Compare(destPath, sourcePath, true) != 0)
						{
							bCrossVolume = true;
						}
					}
					// if control key down always copy, across volumes copy unless shift key down
					KeyState keyState = (KeyState)e.KeyState;
					// Ctrl always copies; across volumes the default is copy and Shift forces a
					// move; on the same volume the default is move.
					if ((keyState & KeyState.CtrlKey) == KeyState.CtrlKey || (bCrossVolume && (keyState & KeyState.ShiftKey) != KeyState.ShiftKey))
					{
						e.Effect = DragDropEffects.Copy;
					} 		
					else
					{
						e.Effect = DragDropEffects.Move;
					}

					// Hovering over a node with children arms the one-second timer that expands
					// it, so a drop can reach deeper folders.
					if (treeNode.Nodes.Count > 0)
					{
						this.expandNode = treeNode;
						this.expandTimer.Enabled = true;
					}
					else
					{
						this.expandNode = null;
						this.expandTimer.Enabled = false;
					}
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
				this.expandNode = null;
				this.expandTimer.Enabled = false;
			}
		}		
		protected override void OnDragDrop(DragEventArgs e)
		{
			this.expandNode = null;
			this.expandTimer.Enabled = false;
			drawFilter.ClearDropHighlight();
			Point point = this.PointToClient( new Point(e.X, e.Y));
			UltraTreeNode treeNode = this.GetNodeFromPoint(point);
			
			if (treeNode == null)
			{
				return;
			}
			DragDropEffects allowedEffect = e.Effect;

			try
			{
				Array data = (Array)e.Data.GetData(DataFormats.FileDrop);
				if (data != null)
				{
					// The shell copy or move runs after the drag event returns, through the
					// message queue, so a confirmation or progress dialog does not block the drag
					// source.
					base.BeginInvoke(this.m_DelegateDoFileOperation, new Object[]{allowedEffect, treeNode.Tag, data});
				}
			}
			catch(Exception) 
			{
			}
		}
		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
		{
			if (e.EscapePressed)
			{
				this.expandNode = null;
				this.expandTimer.Enabled = false;
				e.Action = DragAction.Cancel;
				drawFilter.ClearDropHighlight();
			}
		}
		private void InvalidateDrawFilter(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}
		private void QueryDrop(object sender, TreeDrawFilter.QueryStateAllowedForNodeEventArgs e)
		{
			e.StatesAllowed = DropLinePositionEnum.OnNode;
			drawFilter.EdgeSensitivity = e.Node.Bounds.Height / 3;
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// Initialize the tree
		public void Initialize()
		{
			if (this.IsDisposed)
			{
				throw new ObjectDisposedException(this.ToString());
			}
			try
			{
				this.BeginUpdate();
				BuildTree();
				nodeTreeRoot.Expanded = true;
			}
			catch
			{
				;
			}
			finally
			{
				this.EndUpdate();
			}
		}
		/// <summary>
		/// Build the tree the user sees (with U.I. options to add/remove)
		/// </summary>
		public void BuildTree()
		{
			try
			{
				// Now make toplevel "Shortcuts" node and add that next
				this.Nodes.Clear();
				
				// Node keys are new GUIDs; nodes are found by their path in Tag, not by key.
				nodeTreeRoot = new UltraTreeNode(System.Guid.NewGuid().ToString(), myShortcuts);
				// The root has an empty tag so path lookups and drop checks never treat it as a
				// folder.
				nodeTreeRoot.Tag = string.Empty;
				this.Nodes.Add(nodeTreeRoot);

				// Get absolute path of "My Pictures"
				string sMyPicsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);

				// Derive simple name of "My Pictures"
				string sMyPicsName = System.IO.Path.GetFileNameWithoutExtension(sMyPicsPath);

				// Add a node to the top level tree for "My Pictures"
				nodeMyPictures = new UltraTreeNode(System.Guid.NewGuid().ToString(), sMyPicsName);
				nodeMyPictures.Override.NodeAppearance.Image = (int)ThermaTreeImages.MyPictures;
				nodeMyPictures.Tag = sMyPicsPath;
				
				// Add to root
				nodeTreeRoot.Nodes.Add(nodeMyPictures);

				// add subfolders to my pictures
				FindSubFolders(nodeMyPictures,false);

				// Add file system watcher
				this.AddFileSystemWatcher(System.IO.Directory.GetDirectoryRoot(sMyPicsPath));

				// Get list of shortcuts
				ThermaRegistry thermaReg = new ThermaRegistry();
				int nCount = thermaReg.CountShortcuts();
				for (int i = 0; i < nCount; i++)
				{
					ThermaRegistry.ShortCut shortCut = thermaReg.GetShortcut(i);

					// Only self-heal valid shortcuts - those that don't exist will be added
					// when the user does an 'Add Shortcut' operation again
					if (Directory.Exists(shortCut.Path))
					{
						CreateShortCutNode(shortCut.Path, shortCut.DisplayName);

						this.AddFileSystemWatcher(System.IO.Directory.GetDirectoryRoot(shortCut.Path));
					}
				}

				if (this.FindCamera())
				{
					UltraTreeNode node = new UltraTreeNode(System.Guid.NewGuid().ToString(), this.camera.CameraName);

					node.Tag = this.camera.DriveLetter;

					node.Override.NodeAppearance.Image = (int)ThermaTreeImages.Camera;

					this.nodeTreeRoot.Nodes.Add(node);

					// add subfolders to camera
					FindSubFolders(node, false);
				}
			}
			catch
			{
				;
			}
		}
		public void RefreshTree()
		{
			try
			{
				// find the expanded nodes
				ArrayList expandedTags = new ArrayList();
				this.FindExpandedNodes(this.nodeTreeRoot, expandedTags);
			
				// Expanded and selected folders are remembered by tag and restored after the
				// rebuild, and shortcuts are saved first because BuildTree reloads them from the
				// registry.
				string selectedFolder = this.SelectedFolder();

				this.SaveUserShortcuts();
				this.BeginUpdate();
				this.BuildTree();

				foreach (string tag in expandedTags)
				{
					UltraTreeNode node = this.GetNodeByTag(this.nodeTreeRoot, tag);
					if (node != null)
					{
						node.Expanded = true;
					}
				}
				this.SelectFolder(selectedFolder);
			}
			finally
			{
				this.EndUpdate();
			}
		}
		public bool StoreAnImage()
		{
			bool result = false;
			try
			{
				if (this.camera != null)
				{
					result = this.camera.StoreAnImage();
				}
			}
			catch
			{
				;
			}
			return result;
		}
		public void SelectFolderExpand(string folder)
		{
			// Both the target and every node path get a trailing separator, so "c:\a\" does not
			// prefix-match "c:\ab\".
			if(!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				folder = folder + Path.DirectorySeparatorChar;
			}
			bool foundFolder = false;
			bool foundNode = false;

			// loop through all the top level nodes
			foreach (UltraTreeNode parentNode in this.nodeTreeRoot.Nodes)
			{				
				// Only shortcut, My Pictures and camera nodes at the top level are searched; the
				// root node itself is skipped.
				if (IsShortcutNode(parentNode) || ((int)parentNode.Override.NodeAppearance.Image == (int)ThermaTreeImages.MyPictures) || ((int)parentNode.Override.NodeAppearance.Image == (int)ThermaTreeImages.Camera))
				{
					string path = parentNode.Tag as string;
					if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
					{
						path = path + Path.DirectorySeparatorChar;
					}

					// check if the current node matches the folder we are looking for
					if (String.Compare(path, folder, true) == 0)
					{
						foundFolder = true;
						parentNode.Selected = true;
						if ((int)parentNode.Override.NodeAppearance.Image == (int)ThermaTreeImages.MyPictures)
						{
							parentNode.Expanded = true;
						}
						break;
					}
					// check if the node is a supertree of the folder 
					// we are looking for only then will we find subnode contained within it
					else if (folder.IndexOf(path) >= 0)
					{
						if (!parentNode.Expanded)
						{
							parentNode.Expanded = true;
						}
						UltraTreeNode subNode = parentNode;
						// loop thru sub nodes
						while (subNode != null)
						{
							foundNode = false;
							// do a new each sub node at each level -- recursive loops don't work!!!
							foreach (UltraTreeNode node in subNode.Nodes)
							{	
								string nodePath = node.Tag as string;
								if(!nodePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
								{
									nodePath = nodePath + Path.DirectorySeparatorChar;
								}
							
								// check if the current sub node matches the folder we are looking for
								if (String.Compare(nodePath, folder, true) == 0)
								{
									node.Selected = true;
									foundFolder = true;
									break;
								}
								// check if the sub node is a supertree of the folder 
								// we are looking for only then will we find sub-sub node contained within it
								else if (folder.IndexOf(nodePath) >= 0)
								{									
									node.Expanded = true;
									subNode = node;
									foundNode = true;
									break;
								}
							}
							if (!foundNode || foundFolder)
							{
								break;
							}
						}
						if (!foundNode || foundFolder)
						{
							break;
						}
					}
				}
			}
			// With no match, My Pictures is selected and opened as the default.
			if (!foundFolder)
			{
				// folder not found select the toplevel node
				this.ActiveNode = this.nodeMyPictures;
				nodeMyPictures.Expanded = true;
				this.nodeMyPictures.Selected = true;
			}
		}
		/// <summary>
		/// AppClosing
		/// </summary>
		/// <returns></returns>
		public void AppClosing()
		{
			this.SaveUserShortcuts();
			if (this.camera != null)
			{
				this.camera.Dispose();
			}
			camera = null;
		}
		/// <summary>
		/// Save the user defined shortcuts in our tree to disk
		/// </summary>
		private void SaveUserShortcuts()
		{
			if (this.IsDisposed)
			{
				throw new ObjectDisposedException(this.ToString());
			}
			// Get ready to make updates to registry
			ThermaRegistry thermaRegistry = new ThermaRegistry();
			// Clear first
			thermaRegistry.ClearShortcuts();

			// Walk the tree finding shortcuts to save and re-write back to disk
			foreach (UltraTreeNode oneNode in this.nodeTreeRoot.Nodes)
			{
				if (this.IsShortcutNode(oneNode))
				{
					thermaRegistry.SetShortcut(oneNode.Text, oneNode.Tag.ToString());
				}
			}
		}
		/// <summary>
		/// Remove a shortcut for current node selected
		/// </summary>
		public void RemoveImageShortCut()
		{
			if (this.IsDisposed)
			{
				throw new ObjectDisposedException(this.ToString());
			}
			try
			{
				// Find which shortcut node was selected
				if (this.SelectedNodes.Count == 0)
				{
					return;
				}
				UltraTreeNode node = this.SelectedNodes[0];
				node.Parent.Selected = true;
				node.Remove();
			}
			catch
			{
				;
			}
		}
		/// <summary>
		/// Permanently Delete Folder
		/// </summary>
		public void DeleteFolder()
		{
			if (this.IsDisposed)
			{
				throw new ObjectDisposedException(this.ToString());
			}
			if (this.SelectedNodes.Count == 0)
			{
				return;
			}
			UltraTreeNode node = this.SelectedNodes[0];
			ShellFileOperation shellOp = new ShellFileOperation();
			string[] files = new string[1];
			files[0] = node.Tag.ToString();
			// Append trailing '\' on older Windows versions
			if(System.Environment.OSVersion.Version.Major < 5)
			{
				files[0] += "\\";
			}

			shellOp.Operation = ShellFileOperation.FileOperations.FO_DELETE;
			shellOp.OwnerWindow = this.Handle;
			shellOp.SourceFiles = files;
			shellOp.DoOperation();

			// On NT-based systems the folder watcher removes the node; other platforms rebuild the
			// tree by hand once the folder is gone.
			if (System.Environment.OSVersion.Platform != PlatformID.Win32NT && !Directory.Exists(files[0]))
			{
				//select parent before refreshing
				if (node != null)
				{
					try
					{
						node.Parent.Selected = true;
					}
					catch{}
				}        
				this.RefreshTree();
			}
		}
		/// <summary>
		/// Add a shortcut to a folder chosen by the user
		/// </summary>
		public void AddImageShortCut()
		{
			if (this.IsDisposed)
			{
				throw new ObjectDisposedException(this.ToString());
			}
			try
			{
				FolderBrowserDialog dlgFile = new FolderBrowserDialog();
				dlgFile.Description = ThermaResources.GetResourceString("treeAdd");
				if (this.strCurrPath.Length > 0)
				{
					dlgFile.SelectedPath = this.strCurrPath;
				}
				if (System.Windows.Forms.DialogResult.OK == dlgFile.ShowDialog())
				{
					string selectedPath = dlgFile.SelectedPath;
					if (!System.IO.Directory.Exists(selectedPath))
					{
						return;
					}
					this.strCurrPath = selectedPath;
					string folder = selectedPath;
					//remove the drive letter off the front
					int pos = folder.LastIndexOf(Path.DirectorySeparatorChar);
					if(pos != -1)
					{
						if(pos == (folder.Length - 1))
						{
							folder = folder.Remove(pos,1);
						}
						else
						{
							folder = folder.Remove(0,pos + 1);
						}
					}
					// make sure the path has a '\' at end
					if(!selectedPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
					{
						selectedPath = selectedPath +  Path.DirectorySeparatorChar;
					}
					// Make sure this shortcut isn't already present

					// Walk the tree finding shortcuts
					bool found = false;
					foreach (UltraTreeNode oneNode in this.nodeTreeRoot.Nodes)
					{
						if (IsShortcutNode(oneNode))
						{
							if (string.Compare(oneNode.Tag as string, selectedPath, true) == 0)
							{
								found = true;
								break;
							}
						}
					}
					string myPict = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
					// make sure the path has a '\' at end
					if(!myPict.EndsWith(Path.DirectorySeparatorChar.ToString()))
					{
						myPict = myPict +  Path.DirectorySeparatorChar;
					}
					// My Pictures already has its own node and is treated as an existing shortcut.
					if (String.Compare(myPict,selectedPath,true) == 0)
					{
						found = true;
					}
					// Tell user and return
					if (!found)
					{
						UltraTreeNode newNode = this.CreateShortCutNode(selectedPath, folder);
						if(newNode != null)
						{
							newNode.Selected = true;
						}
					}
					else
					{
						string format = ThermaResources.GetResourceString("errShortcutExists");
						string msg = String.Format(format, selectedPath);
						System.Windows.Forms.MessageBox.Show(msg, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			catch
			{
				;
			}
		}
		/// <summary>
		/// Add the camera node if a camera is found
		/// </summary>
		public void AddCameraNode()
		{
			if (this.IsDisposed)
			{
				throw new ObjectDisposedException(this.ToString());
			}
			try
			{
				bool found = false;
				// Walk the tree finding the camera node
				foreach (UltraTreeNode oneNode in this.nodeTreeRoot.Nodes)
				{
					if (IsCameraNode(oneNode))
					{
						found = true;
						break;
					}
				}
				if (found)
				{
					return;
				}
				if (this.FindCamera())
				{
					Guid guid = Guid.NewGuid();
					UltraTreeNode node = new UltraTreeNode(guid.ToString(), this.camera.CameraName);

					node.Override.NodeAppearance.Image = (int)ThermaTreeImages.Camera;
					node.Tag = this.camera.DriveLetter;

					this.nodeTreeRoot.Nodes.Add(node);

					// add subfolders to camera
					FindSubFolders(node, false);
				}
			}
			catch
			{
				;
			}
		}
		/// <summary>
		/// Remove the camera node and release the camera
		/// </summary>
		public void RemoveCameraNode()
		{
			if (this.IsDisposed)
			{
				throw new ObjectDisposedException(this.ToString());
			}
			try
			{
				// Walk the tree finding the camera node
				foreach (UltraTreeNode oneNode in this.nodeTreeRoot.Nodes)
				{
					if (this.IsCameraNode(oneNode))
					{
						if (oneNode.Selected)
						{
							oneNode.Parent.Selected = true;
						}
						oneNode.Remove();
					}
				}
				if (this.camera != null)
				{
					this.camera.Dispose();
					this.camera = null;
				}
			}
			catch
			{
				;
			}
		}

		public bool IsCameraSelected()
		{
			// Only a single selection counts; the node or any ancestor being the camera makes it
			// true.
			if (this.SelectedNodes.Count != 1)
			{
				return false;
			}

			if (this.IsCameraNode(this.SelectedNodes[0]))
			{
				return true;
			}
			// find out if the selected node is a child node of a camera node
			UltraTreeNode node = this.SelectedNodes[0];
			bool isCamera = false;
			while (node.Parent != null)
			{
				node = node.Parent;
				if (this.IsCameraNode(node))
				{
					isCamera = true;
					break;
				}
			}
			return isCamera;
		}
		public bool IsShortcutSelected()
		{
			if (this.SelectedNodes.Count != 1)
			{
				return false;
			}

			if (this.IsShortcutNode(this.SelectedNodes[0]))
			{
				return true;
			}
			return false;
		}
		public void SelectCameraNode()
		{
			// Walk the tree finding camera node and get its folder
			foreach (UltraTreeNode oneNode in this.nodeTreeRoot.Nodes)
			{
				if (this.IsCameraNode(oneNode))
				{
					oneNode.Selected = true;
					break;
				}
			}
		}

		public string GetCameraDriveLetter()
		{
			string drive = string.Empty;
			if (this.camera != null)
			{
				drive = this.camera.DriveLetter;
				// An empty string means there is no camera or its drive cannot be reached.
				if (!Directory.Exists(drive))
				{
					drive = string.Empty;
				}
			}
			return drive;
		}
		public string GetCameraFolder()
		{
			// Camera paths use forward slashes and start from this fixed images folder; node names
			// below the camera node are appended, e.g. "28.0/images/a/b".
			string path = "28.0/images";

			if (this.SelectedNodes.Count != 1)
			{
				return string.Empty;
			}

			// Check if this node is the camera
			if (this.IsCameraNode(this.SelectedNodes[0]))
			{
				return path;
			}

			// Node was not the camera node
			// Build up images/mydir path from node in UI
			UltraTreeNode node = this.SelectedNodes[0];
			ArrayList list = new ArrayList();
			// Names are gathered from the selected node up to the camera and then reversed into
			// path order.
			while (node.Parent != null)
			{
				list.Add(node.Text);
				node = node.Parent;
				if (this.IsCameraNode(node))
				{
					break;
				}
			}
			for (int i = list.Count - 1; i >= 0; i--)
			{
				path = path + "/" + list[i];
			}
			return path;
		}
		/// <summary>
		/// SetSelectedFolder
		/// </summary>
		/// <param name="folder"></param>
		public void SelectFolder(string folder)
		{
			UltraTreeNode node = this.GetNodeByTag(this.nodeTreeRoot, folder);
			if(node == null)
			{
				// Retried with a trailing separator because tags may be stored either way.
				folder += Path.DirectorySeparatorChar;
				node = this.GetNodeByTag(this.nodeTreeRoot, folder);
			}

			if (node != null)
			{
				this.ActiveNode = node;
				node.Selected = true;
			}
		}

		public string SelectedFolder()
		{
			string folder = string.Empty;
			
			// Figure out the selected folder
			if (this.SelectedNodes.Count > 0)
			{
				UltraTreeNode node = this.SelectedNodes[0];
				if(node.Tag != null)
				{
					folder = node.Tag.ToString();
				}
			}

			return folder;
		}

		private bool IsCameraNode(UltraTreeNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException();
			}
			// A camera node must have a parent, so the root can never count as one even with a
			// matching image.
			if ((node.Parent != null) && ((int)node.Override.NodeAppearance.Image == (int)ThermaTreeImages.Camera))
			{
				return true;
			}
			return false;
		}

		private bool IsShortcutNode(UltraTreeNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException();
			}
			try
			{
				if ((int)node.Override.NodeAppearance.Image == (int)ThermaTreeImages.ShortCut)
				{
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		private UltraTreeNode CreateShortCutNode(string folder, string displayName)
		{
			if (folder == null || displayName == null)
			{
				throw new ArgumentNullException();
			}
			UltraTreeNode newSC = new UltraTreeNode(System.Guid.NewGuid().ToString(), displayName);
			if (newSC != null)
			{
				newSC.Tag = folder;
				newSC.Override.NodeAppearance.Image = (int)ThermaTreeImages.ShortCut;

				nodeTreeRoot.Nodes.Add(newSC);
				this.FindSubFolders(newSC, false);
			}
			return newSC;
		}

		/// <summary>
		/// Find subfolders of the given node
		/// </summary>
		/// <param name="nodeCurrent">UltraTreeNode</param>
		/// <param name="bRecursiveFind"></param>
		public void FindSubFolders(UltraTreeNode nodeCurrent, bool bRecursiveFind)
		{
			if (nodeCurrent == null)
			{
				throw new ArgumentNullException();
			}
			UltraTreeNode nextNode = null;
			try
			{
				// If selected node does not exist - skip it
				if (Directory.Exists(nodeCurrent.Tag as string))
				{
					string[] strFolders = Directory.GetDirectories(nodeCurrent.Tag as string);

					// Walk all folders in this path
					foreach( string oneFolder in strFolders)
					{
						bool bAddFolder = true;
						// Skip if we already have this
						foreach(UltraTreeNode childNode in nodeCurrent.Nodes)
						{
							// A child whose display name already matches this folder's name is
							// kept and not duplicated, so calling this again on an expanded node
							// only adds new folders.
							if(childNode.Text == Path.GetFileName(oneFolder))
							{
								bAddFolder = false;
								break;
							}
						}

						// Do some filtering
						if(bAddFolder == true)
						{
							// Don't add if it has system or hidden bit
							try
							{
								// Directories marked System or Hidden are left out of the tree; if
								// reading the attributes throws, the folder is still added.
								if( ((File.GetAttributes(oneFolder) & FileAttributes.System) == FileAttributes.System) ||
									((File.GetAttributes(oneFolder) & FileAttributes.Hidden) == FileAttributes.Hidden))
								{
									bAddFolder = false;
								}
							}
							catch
							{
								;
							}						
						}

						if(bAddFolder == true)
						{
							// Add it
							Guid guid = Guid.NewGuid();
							nextNode = new UltraTreeNode(guid.ToString(), Path.GetFileName(oneFolder));
							nextNode.Tag = oneFolder;
							nextNode.Override.NodeAppearance.Image = (int)ThermaTreeImages.ClosedFolder;
							nextNode.Override.SelectedNodeAppearance.Image = (int)ThermaTreeImages.OpenFolder;
							nodeCurrent.Nodes.Add(nextNode);
						}

						// Lastly, recursive decent
						if(bRecursiveFind == true)
						{
							// Only reached when recursing, and nextNode holds the last node added,
							// not necessarily one for oneFolder, so a skipped folder recurses into
							// the previous sibling or into null, which the null check turns into
							// an exception that the outer catch swallows.
							this.FindSubFolders(nextNode, true);
						}
					}
				}
			}
			catch
			{
				;
			}
		}

		/// <summary>
		/// Do File copy\move operation
		/// </summary>
		/// <param name="effect"></param>
		/// <param name="destFolder"></param>
		/// <param name="files"></param>
		private void DoFileOperation(DragDropEffects effect, string destFolder, Array files)
		{
			if (destFolder == null || files == null)
			{
				throw new ArgumentNullException();
			}
			// Only copy or move is accepted; any other effect throws before the try.
			if (effect != DragDropEffects.Copy && effect != DragDropEffects.Move)
			{
				throw new ArgumentException();
			}
			try
			{
				if(files.Length == 0) 
				{
					return;
				}
				if(!destFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					destFolder = destFolder + Path.DirectorySeparatorChar;
				}

				ShellFileOperation shellOp = new ShellFileOperation();
				string[] sourceFiles = new string[files.Length];
				string[] destFiles = new string[files.Length];
				for(int i=0;i < files.Length; i++) 
				{
					sourceFiles[i] = (string)files.GetValue(i);
					// Each target keeps its source file name inside the drop folder.
					destFiles[i] = destFolder + Path.GetFileName((string)files.GetValue(i)); 
				}
				if(effect == DragDropEffects.Copy)
				{
					shellOp.Operation = ShellFileOperation.FileOperations.FO_COPY;
				}
				else
				{
					shellOp.Operation = ShellFileOperation.FileOperations.FO_MOVE;
				}				
				shellOp.OwnerWindow = this.Handle;
				shellOp.SourceFiles = sourceFiles;
				shellOp.DestFiles = destFiles;
				shellOp.DoOperation();
			}
			catch
			{
				;
			}
		}
		/// <summary>
		/// Find the camera
		/// </summary>
		/// <returns></returns>
		public bool FindCamera()
		{
			try
			{
				// Get the camera info in the registry.
				RegistryKey mapKey = Registry.CurrentUser.OpenSubKey(REGKEY_T3_MAP, false);
				if(mapKey == null)
				{
					// Camera manager not installed.
					return false;
				}

				string[] cameraKeys = mapKey.GetSubKeyNames();

				foreach (string camKey in cameraKeys)
				{
					if (TeldaVoera.IsAdapterOK(camKey))
					{
						RegistryKey cameraKey = mapKey.OpenSubKey(camKey, false);

						char[] drives = DRIVELETTERS.ToCharArray();
						foreach (char c in drives)
						{
							// "?" is the default and means no such value; drives are tried from Z
							// down to A and the first mapped letter wins.
							object driveLetter = cameraKey.GetValue(c + ":", "?");
							if (driveLetter as string != "?")
							{
								object cameraName  = cameraKey.GetValue("Name", "IR Camera");
								object cameraIP    = cameraKey.GetValue("CAMIP",  "");
								cameraKey.Close();
								mapKey.Close();

								// An existing camera object is reused and only its IP is updated.
								if (this.camera == null)
								{
									this.camera = new TeldaVoera(Environment.OSVersion.Platform == PlatformID.Win32NT ? c + @":\" : driveLetter as string, cameraName as string);
								}
								this.camera.CameraIP = cameraIP as string;

								string resName = camera.CreateResource();
								// A reused camera keeps one subscription: the handler is detached
								// before it is attached again.
								this.camera.FolderModified -= new TeldaVoera.FolderModifiedEventHandler(this.camera_FolderModified);
								this.camera.FolderModified += new TeldaVoera.FolderModifiedEventHandler(this.camera_FolderModified);

								if (resName.Length > 0)
								{
									// The resource is given the camera image path and a period of
									// 5 before updates are subscribed.
									camera.ResWriteString(resName + ".path", "28.0/images");
									camera.ResWriteInt(resName + ".periodTime", 5);
									camera.ResSubscribe(resName + ".updated");
								}
								// Only the first usable adapter and drive is taken.
								return true;
							}
						}
						cameraKey.Close();
					}
				}
				mapKey.Close();
			}
			catch
			{
			}
			return false;
		}
		/// <summary>
		/// Load strings
		/// </summary>
		public void LoadResourceStrings()
		{
			try
			{
				// Cache what will be used repeatedly
				this.myPictures  = ThermaResources.GetResourceString("treeMyPictures");
				this.myShortcuts = ThermaResources.GetResourceString("treeMyImageShortcuts");
		
				// modify the root node text
				if (this.nodeTreeRoot != null)
				{
					this.nodeTreeRoot.Text = myShortcuts;
				}
				if (this.nodeMyPictures != null)
				{
					this.nodeMyPictures.Text = myPictures;
				}
			}
			catch
			{
				;
			}
		}
		/// <summary>
		/// GetNodeByTag
		/// </summary>
		/// <param name="node"></param>
		/// <param name="tag"></param>
		/// <returns></returns>
		// recursively find tag in tree
		private UltraTreeNode GetNodeByTag(UltraTreeNode node, string tag)
		{
			// Depth-first, case-insensitive on tags; the first match wins.
			if (node.Tag != null && (string.Compare(node.Tag as string, tag, true) == 0))
			{
				return node;
			}

			UltraTreeNode foundNode = null;
			foreach(UltraTreeNode subNode in node.Nodes)
			{
				foundNode = GetNodeByTag(subNode, tag);
				if(foundNode != null)
				{
					break;
				}
			}
			return foundNode;
		}
		/// <summary>
		/// FindExpandedNodes
		/// </summary>
		/// <param name="node"></param>
		/// <param name="expandedTags"></param>
		private void FindExpandedNodes(UltraTreeNode node, ArrayList expandedTags)
		{
			if (node.Expanded && node.Tag != null)
			{
				expandedTags.Add(node.Tag);
			}
			foreach (UltraTreeNode subNode in node.Nodes)
			{
				this.FindExpandedNodes(subNode, expandedTags);
			}
		}
		/// <summary>
		/// OnFolderDeleted
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void OnFolderDeleted(object source, FileSystemEventArgs e)
		{
			try
			{
				// Tags may be stored with or without a trailing separator, so both forms are
				// tried.
				UltraTreeNode node = this.GetNodeByTag(this.nodeTreeRoot, e.FullPath);
				if(node == null)
				{
					string path = e.FullPath;
					if(!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
					{
						path = e.FullPath + Path.DirectorySeparatorChar;
						node = this.GetNodeByTag(this.nodeTreeRoot, path);
					}
				}
				if(node != null)
				{
					if (node.Selected) 
					{
						try
						{
							node.Parent.Selected = true;
						}
						catch{}
					}
					// Selection moves to the parent first so the control is never left selecting a
					// removed node.
					node.Remove();
				}
				this.Refresh();
			}
			catch
			{
				;
			}			
		}
		/// <summary>
		/// OnFolderCreated
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void OnFolderCreated(object source, FileSystemEventArgs e)
		{
			try
			{
				// select the node the created folder is in and add an new ultraTreeNode for the folder created				
				string folderPath = Directory.GetParent(e.FullPath).FullName;
				
				UltraTreeNode topNode = this.GetNodeByTag(this.nodeTreeRoot,folderPath);
				// if the node didn't update to include slash at end try to add the slash
				if (topNode == null)
				{
					folderPath = folderPath + Path.DirectorySeparatorChar;
					topNode = this.GetNodeByTag(this.nodeTreeRoot,folderPath);
				}
				// if still can't find node exit
				if (topNode == null)
				{
					return;
				}
				// A node that already has children below a collapsed parent is left alone, since
				// FindSubFolders fills it when its parent expands; a shown or empty node gets the new
				// folder now.
				if (!topNode.Parent.Expanded && topNode.Nodes.Count > 0)
				{
					return;
				}
				UltraTreeNode folderNode = new UltraTreeNode(System.Guid.NewGuid().ToString(), Path.GetFileName(e.FullPath));

				folderNode.Tag = e.FullPath;
				folderNode.Override.NodeAppearance.Image = (int)ThermaTreeImages.ClosedFolder;
				folderNode.Override.SelectedNodeAppearance.Image = (int)ThermaTreeImages.OpenFolder;
				topNode.Nodes.Add(folderNode);
			}
			catch{}
		}
		/// <summary>
		/// OnFolderRenamed
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void OnFolderRenamed(object source, RenamedEventArgs e)
		{
			try
			{
				UltraTreeNode node = this.GetNodeByTag(this.nodeTreeRoot, e.OldFullPath);
				if(node != null)
				{
					// UpdateTag then moves every child tag to the new path.
					node.Tag = e.FullPath;
					node.Text = Path.GetFileName(e.FullPath);
					this.UpdateTag(node, e.OldFullPath, e.FullPath); 
					if (node.Selected && this.SelectedFolderRenamed != null)
					{
						this.SelectedFolderRenamed(this, e);
						// The tree is rebuilt only when the renamed folder was the selected one
						// and someone listens.
						this.RefreshTree();
					}
				}
			}
			catch{}
		}
		/// <summary>
		/// UpdateTag
		/// </summary>
		/// <param name="node"></param>
		/// <param name="oldPath"></param>
		/// <param name="newPath"></param>
		private void UpdateTag(UltraTreeNode node, string oldPath, string newPath)
		{
			if (node.Tag != null)
			{
				string tag = node.Tag.ToString();
				// A plain substring replace, so an old path appearing anywhere inside a tag is
				// replaced, not only as a prefix.
				node.Tag = tag.Replace(oldPath, newPath);
			}
			foreach (UltraTreeNode subNode in node.Nodes)
			{
				this.UpdateTag(subNode, oldPath, newPath);
			}
		}
		private void camera_FolderModified(object sender, EventArgs e)
		{
			if (this.IsCameraSelected() && this.CameraFolderModified  != null)
			{
				this.CameraFolderModified(this, EventArgs.Empty);
			}
		}
		private void AddFileSystemWatcher(string path)
		{
			if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				return;
			}
			
			// check to see if filesystemwatcher already exists for this path
			foreach (FileSystemWatcher watcher in fileSystemWatchers)
			{
				if (String.Compare(path, watcher.Path, true) == 0)
				{
					return;
				}
			}

			FileSystemWatcher addFileSystemWatcher = new FileSystemWatcher();
			addFileSystemWatcher.Path = path;
			// Only directory names are watched, recursively from the drive root, so file changes
			// never reach these handlers.
			addFileSystemWatcher.NotifyFilter = NotifyFilters.DirectoryName;
			addFileSystemWatcher.Created += new FileSystemEventHandler(this.OnFolderCreated);
			addFileSystemWatcher.Deleted += new FileSystemEventHandler(this.OnFolderDeleted);
			addFileSystemWatcher.Renamed += new RenamedEventHandler(this.OnFolderRenamed);
			addFileSystemWatcher.IncludeSubdirectories = true;
			// The handlers change the tree, so the watcher raises them on the tree's thread.
			addFileSystemWatcher.SynchronizingObject = this;
			this.components.Add(addFileSystemWatcher);
			addFileSystemWatcher.EnableRaisingEvents = true;
			fileSystemWatchers.Add(addFileSystemWatcher);
			
		}
		
	}
}
