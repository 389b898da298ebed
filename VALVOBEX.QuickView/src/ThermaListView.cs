using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// The views of the image list; the values are stored in the registry.
	/// </summary>
	public enum ThumbnailView
	{
		VIEW_SMALL       = 1,
		VIEW_MEDIUM      = 2,
		VIEW_LARGE       = 3,
		VIEW_SINGLEIMAGE = 4
	}

	/// <summary>
	/// What a ThermaListViewItem draws: its thumbnail, the invalid image or the wait image.
	/// </summary>
	public enum ThumbnailType
	{
		NORMAL,
		INVALID,
		WAIT
	}

	/// <summary>
	/// Represents a view changed event
	/// </summary>
	public delegate void ViewChangeEventHandler( object sender, EventArgs e );

	/// <summary>
	/// List of the images of a folder, drawn as thumbnails by ThermaListViewItem. The thumbnails
	/// are made by a background thread. In single image view the list is hidden and the first
	/// selected image is shown in the IR viewer (IR images) or in the visual image.
	/// </summary>
	public class ThermaListView : ListView
	{
		public event ViewChangeEventHandler ViewChanged;

		/// <summary>
		/// Longest side of a made thumbnail, in pixels.
		/// </summary>
		private const int THUMBSIZE = 160;
		private const string ILLEGAL_CHARS = "\\/:*?\"<>|";
		private static string[] imageExtensions = { ".jpg", ".bmp", ".img", ".tif" };

		private ThumbnailView viewType = ThumbnailView.VIEW_MEDIUM;
		private ThermaListViewSorter sorter = new ThermaListViewSorter();
		private ImageList imageListCell = new ImageList();
		private string imageFolder = "";
		private ThermaVisualImage visualImage = null;
		private ThermaIRImage irImage = null;
		private ThermaIRImage thumbnailIrImage = null;
		private Thread thumbnailThread = null;
		private volatile int generation = 0;
		private bool threadPending = false;
		private ListViewItem[] pressedSelection = new ListViewItem[0];
		private bool updatingSelection = false;
		private string shownFile = null;
		private bool shownIsIr = false;
		private string msgDeleteImages;

		private delegate bool IrThumbnailDelegate(ThermaListViewItem item, int gen);
		private delegate void SetThumbnailDelegate(ThermaListViewItem item, int gen, Bitmap bmp,
			int width, int height, string description, string cameraModel, DateTime creationDate);

		[DllImport("gdi32.dll")]
		public static extern int StartPage(IntPtr hDC);

		[DllImport("gdi32.dll")]
		public static extern int EndPage(IntPtr hDC);

		public ThermaListView()
		{
			View = View.LargeIcon;
			OwnerDraw = true;
			HideSelection = false;
			DoubleBuffered = true;
			imageListCell.ColorDepth = ColorDepth.Depth8Bit;
			LargeImageList = imageListCell;
			sorter.SortColumn = 2;
			ListViewItemSorter = sorter;
			SetCellSize();
		}

		#region Properties

		public ThumbnailView ViewType
		{
			get
			{
				return viewType;
			}
			set
			{
				if (value == viewType)
					return;
				viewType = value;
				if (viewType == ThumbnailView.VIEW_SINGLEIMAGE)
				{
					// Single image view shows one image: the first selected, else the focused or
					// the first item.
					ListViewItem current = (SelectedItems.Count > 0) ? SelectedItems[0] : FocusedItem;
					if (current == null && Items.Count > 0)
						current = Items[0];
					if (current != null)
						SelectOnly(current.Index);
				}
				else
				{
					SetCellSize();
				}
				ShowSelectedImage();
				if (ViewChanged != null)
					ViewChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// 0 name, 1 size, 2 date, 3 type.
		/// </summary>
		public int SortColumn
		{
			get
			{
				return sorter.SortColumn;
			}
			set
			{
				sorter.SortColumn = value;
				// A list without a window handle does not sort; it is loaded again sorted.
				if (IsHandleCreated)
					Sort();
				else if (Items.Count > 0)
					LoadFolder(SelectedFileNames());
			}
		}

		public string ImageFolder
		{
			get
			{
				return imageFolder;
			}
			set
			{
				imageFolder = (value == null) ? "" : value;
				LoadFolder(null);
			}
		}

		public bool IsCameraFolder { get; set; }

		/// <summary>
		/// Images[0] is drawn for invalid images, Images[1] while the thumbnail is made.
		/// </summary>
		public ImageList ImageListThumbs { get; set; }

		public ThermaVisualImage VisualImage
		{
			get
			{
				return visualImage;
			}
			set
			{
				visualImage = value;
			}
		}

		/// <summary>
		/// The IR image of the viewer that shows the selected IR image.
		/// </summary>
		public ThermaIRImage IRImage
		{
			get
			{
				return irImage;
			}
			set
			{
				if (irImage != null)
					irImage.ImageSaved -= new ImageSavedEventHandler(irImage_ImageSaved);
				irImage = value;
				if (irImage != null)
					irImage.ImageSaved += new ImageSavedEventHandler(irImage_ImageSaved);
			}
		}

		/// <summary>
		/// The IR image used to make thumbnails and to print.
		/// </summary>
		public ThermaIRImage ThumbnailIRImage
		{
			get
			{
				return thumbnailIrImage;
			}
			set
			{
				thumbnailIrImage = value;
			}
		}

		#endregion

		#region Public methods

		public void LoadResourceStrings()
		{
			msgDeleteImages = ThermaResources.GetResourceString("msgDeleteImages");
		}

		/// <summary>
		/// Ends the thumbnail thread; thumbnails not made yet stay in WAIT.
		/// </summary>
		public void StopThread()
		{
			generation++;
			threadPending = false;
			if (thumbnailThread != null)
			{
				// The thread looks at the generation at least every 100 ms.
				if (thumbnailThread.IsAlive)
					thumbnailThread.Join(2000);
				thumbnailThread = null;
			}
		}

		/// <summary>
		/// Loads the folder again, keeping the selected images selected.
		/// </summary>
		public void RefreshImages()
		{
			string[] files = SelectedFileNames();
			ReleaseShownImage();
			LoadFolder(files);
		}

		public void PrevImage()
		{
			int index = CurrentIndex();
			if (index > 0)
				SelectOnly(index - 1);
		}

		public void NextImage()
		{
			int index = CurrentIndex();
			if (index < Items.Count - 1)
				SelectOnly(index + 1);
		}

		public bool CanMovePrevious()
		{
			return CurrentIndex() > 0;
		}

		public bool CanMoveNext()
		{
			return CurrentIndex() < Items.Count - 1;
		}

		public void CutSelected()
		{
			PutOnClipboard(DragDropEffects.Move);
		}

		public void CopySelected()
		{
			PutOnClipboard(DragDropEffects.Copy);
		}

		/// <summary>
		/// Copies the files of the clipboard into the folder, or moves them when they were cut.
		/// </summary>
		public void Paste()
		{
			if (!Directory.Exists(imageFolder))
				return;
			IDataObject data = Clipboard.GetDataObject();
			if (data == null || !data.GetDataPresent(DataFormats.FileDrop))
				return;
			string[] files = (string[])data.GetData(DataFormats.FileDrop);
			bool move = false;
			Stream effect = data.GetData("Preferred DropEffect") as Stream;
			if (effect != null)
			{
				byte[] bytes = new byte[4];
				effect.Position = 0;
				effect.Read(bytes, 0, 4);
				move = (BitConverter.ToInt32(bytes, 0) & (int)DragDropEffects.Move) != 0;
			}
			// A pasted file may replace the shown one, which is then opened again.
			ReleaseShownImage();
			bool done = DoFileOperation(move ? ShellFileOperation.FileOperations.FO_MOVE :
				ShellFileOperation.FileOperations.FO_COPY, files, imageFolder);
			// Cut files are gone from where they were, so the clipboard is emptied.
			if (move && done)
				Clipboard.Clear();
			ArrayList select = new ArrayList();
			foreach (string file in files)
				select.Add(Path.Combine(imageFolder, Path.GetFileName(file)));
			LoadFolder(select);
		}

		public void CopyToFolder()
		{
			ToFolder(ShellFileOperation.FileOperations.FO_COPY, "menuEditCopyToFolder");
		}

		public void MoveToFolder()
		{
			ToFolder(ShellFileOperation.FileOperations.FO_MOVE, "menuEditMoveToFolder");
		}

		/// <summary>
		/// Deletes the selected images after asking.
		/// </summary>
		public void DeleteSelected()
		{
			string[] files = SelectedFileNames();
			if (files.Length == 0)
				return;
			string message = String.Format(msgDeleteImages, files.Length);
			if (MessageBox.Show(this, message, ThermaResources.GetAppName(), MessageBoxButtons.YesNo,
				MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			int index = CurrentIndex();
			ReleaseShownImage();
			DoFileOperation(ShellFileOperation.FileOperations.FO_DELETE, files, null);
			LoadFolder(null);
			// The image after the deleted one is selected, so single image view goes on showing
			// an image.
			if (Items.Count > 0)
				SelectOnly(Math.Min(index, Items.Count - 1));
		}

		/// <summary>
		/// One image in the thumbnail views: its name is edited in place. Several images, or one
		/// in single image view: FormRenameImages gives the new names.
		/// </summary>
		public void RenameSelected()
		{
			if (SelectedItems.Count == 0)
				return;
			if (SelectedItems.Count == 1 && viewType != ThumbnailView.VIEW_SINGLEIMAGE)
			{
				LabelEdit = true;
				SelectedItems[0].BeginEdit();
				return;
			}
			string[] files = SelectedFileNames();
			FormRenameImages form = new FormRenameImages();
			foreach (string file in files)
				form.AddFile(file);
			if (form.ShowDialog(this) != DialogResult.OK)
			{
				form.Dispose();
				return;
			}
			ReleaseShownImage();
			ArrayList select = new ArrayList();
			for (int i = 0; i < files.Length; i++)
			{
				string newFile = Path.Combine(Path.GetDirectoryName(files[i]), form.GetFile(i) + Path.GetExtension(files[i]));
				select.Add(RenameFile(files[i], newFile) ? newFile : files[i]);
			}
			form.Dispose();
			LoadFolder(select);
		}

		public void SelectAll()
		{
			updatingSelection = true;
			foreach (ListViewItem item in Items)
				item.Selected = true;
			updatingSelection = false;
			OnSelectedIndexChanged(EventArgs.Empty);
		}

		public void InvertSelection()
		{
			updatingSelection = true;
			foreach (ListViewItem item in Items)
				item.Selected = !item.Selected;
			updatingSelection = false;
			OnSelectedIndexChanged(EventArgs.Empty);
		}

		#endregion

		#region Overrides

		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
			ThermaListViewItem item = e.Item as ThermaListViewItem;
			if (item == null)
			{
				e.DrawDefault = true;
				return;
			}
			using (Brush brush = new SolidBrush(BackColor))
				e.Graphics.FillRectangle(brush, e.Bounds);
			// Small thumbnails have no room for the name and date.
			item.DrawThumbnail(e.Graphics, e.Bounds, viewType != ThumbnailView.VIEW_SMALL);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// Bulk selection changes raise the event once, when they are done.
			if (updatingSelection)
				return;
			ShowSelectedImage();
			base.OnSelectedIndexChanged(e);
		}

		protected override void OnItemActivate(EventArgs e)
		{
			base.OnItemActivate(e);
			ViewType = ThumbnailView.VIEW_SINGLEIMAGE;
		}

		protected override void OnAfterLabelEdit(LabelEditEventArgs e)
		{
			base.OnAfterLabelEdit(e);
			LabelEdit = false;
			ThermaListViewItem item = Items[e.Item] as ThermaListViewItem;
			if (e.CancelEdit || e.Label == null || item == null)
				return;
			string name = e.Label.Trim();
			if (name.Length == 0 || name.IndexOfAny(ILLEGAL_CHARS.ToCharArray()) >= 0)
			{
				e.CancelEdit = true;
				MessageBox.Show(this, ThermaResources.GetResourceString("errIllegalChars") + "\r\n" + ILLEGAL_CHARS,
					ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// A name typed without an extension keeps the old one.
			if (Path.GetExtension(name).Length == 0)
				name += Path.GetExtension(item.FileName);
			ReleaseShownImage();
			string newFile = Path.Combine(Path.GetDirectoryName(item.FileName), name);
			if (!RenameFile(item.FileName, newFile))
			{
				e.CancelEdit = true;
				ShowSelectedImage();
				return;
			}
			e.CancelEdit = true;
			ArrayList select = new ArrayList();
			select.Add(newFile);
			BeginInvoke(new LoadFolderDelegate(LoadFolder), new object[] { select });
		}

		/// <summary>
		/// Drags the selected images as a file drop list, as a file manager would, onto a folder
		/// of the tree.
		/// </summary>
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);
			if (Array.IndexOf(pressedSelection, e.Item) >= 0)
				foreach (ListViewItem item in pressedSelection)
					item.Selected = true;
			string[] files = SelectedFileNames();
			if (files.Length == 0)
				return;
			SaveModifiedImage();
			// The tree moves the files after the drop, through the message queue, so the list
			// loads its folder again after that.
			if (DoDragDrop(new DataObject(DataFormats.FileDrop, files), DragDropEffects.Copy | DragDropEffects.Move) == DragDropEffects.Move)
				BeginInvoke(new LoadFolderDelegate(LoadFolder), new object[] { null });
		}

		/// <summary>
		/// Mono's list leaves only the pressed item selected before a drag can start, so the
		/// selection at the press is kept for the drag of an image in it.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			pressedSelection = new ListViewItem[SelectedItems.Count];
			if (ModifierKeys == Keys.None)
				SelectedItems.CopyTo(pressedSelection, 0);
			base.OnMouseDown(e);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (threadPending)
				StartThread();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				StopThread();
			base.Dispose(disposing);
		}

		#endregion

		#region Folder and selection

		private delegate void LoadFolderDelegate(ICollection selectFiles);

		/// <summary>
		/// Fills the list with the images of the folder and starts making their thumbnails.
		/// </summary>
		private void LoadFolder(ICollection selectFiles)
		{
			StopThread();
			updatingSelection = true;
			BeginUpdate();
			foreach (ThermaListViewItem old in Items)
			{
				if (old.thumbnailImage != null)
					old.thumbnailImage.Dispose();
			}
			Items.Clear();
			if (imageFolder.Length > 0 && Directory.Exists(imageFolder))
			{
				ArrayList list = new ArrayList();
				try
				{
					foreach (FileInfo fi in new DirectoryInfo(imageFolder).GetFiles())
					{
						if (!IsImageFile(fi.Name))
							continue;
						ThermaListViewItem item = new ThermaListViewItem(fi, this);
						item.Text = fi.Name;
						list.Add(item);
					}
				}
				catch
				{
				}
				// Sorted here too, as a list without a window handle does not sort.
				list.Sort(sorter);
				Items.AddRange((ListViewItem[])list.ToArray(typeof(ListViewItem)));
				if (selectFiles != null)
				{
					foreach (ThermaListViewItem item in Items)
					{
						foreach (string file in selectFiles)
						{
							if (string.Compare(file, item.FileName, true) == 0)
								item.Selected = true;
						}
					}
				}
			}
			EndUpdate();
			updatingSelection = false;
			if (SelectedItems.Count > 0)
				SelectedItems[0].Focused = true;
			OnSelectedIndexChanged(EventArgs.Empty);
			StartThread();
		}

		/// <summary>
		/// The same files as FormMain's image filters: *.jpg, *.bmp, *.img, *.tif and *.t?w.
		/// </summary>
		private static bool IsImageFile(string name)
		{
			string ext = Path.GetExtension(name).ToLower();
			if (ext.Length == 4 && ext[1] == 't' && ext[3] == 'w')
				return true;
			return Array.IndexOf(imageExtensions, ext) >= 0;
		}

		private void SetCellSize()
		{
			Size size;
			switch (viewType)
			{
				case ThumbnailView.VIEW_SMALL:  size = new Size(80, 64);   break;
				case ThumbnailView.VIEW_LARGE:  size = new Size(160, 140); break;
				default:                        size = new Size(120, 100); break;
			}
			// The image list only sets the cell size of the items; it holds no images.
			LargeImageList = null;
			imageListCell.ImageSize = size;
			LargeImageList = imageListCell;
		}

		private int CurrentIndex()
		{
			return (SelectedIndices.Count > 0) ? SelectedIndices[0] : -1;
		}

		private string[] SelectedFileNames()
		{
			string[] files = new string[SelectedItems.Count];
			for (int i = 0; i < files.Length; i++)
				files[i] = ((ThermaListViewItem)SelectedItems[i]).FileName;
			return files;
		}

		/// <summary>
		/// Selects the item at index alone and raises SelectedIndexChanged once.
		/// </summary>
		private void SelectOnly(int index)
		{
			updatingSelection = true;
			foreach (ListViewItem item in SelectedItems)
			{
				if (item.Index != index)
					item.Selected = false;
			}
			updatingSelection = false;
			Items[index].Focused = true;
			if (Items[index].Selected)
				OnSelectedIndexChanged(EventArgs.Empty);
			else
				Items[index].Selected = true;
			if (Visible)
				EnsureVisible(index);
		}

		/// <summary>
		/// Opens the first selected image, in the IR viewer when it is an IR image, and in single
		/// image view shows the control that holds it instead of the list.
		/// </summary>
		private void ShowSelectedImage()
		{
			ThermaListViewItem item = (SelectedItems.Count > 0) ? SelectedItems[0] as ThermaListViewItem : null;
			bool single = viewType == ThumbnailView.VIEW_SINGLEIMAGE;
			if (item != null && item.FileName != shownFile)
			{
				SaveModifiedImage();
				shownFile = item.FileName;
				shownIsIr = irImage != null && irImage.OpenImage(shownFile);
				item.IsIrImage = shownIsIr;
			}
			bool showIr = single && item != null && shownIsIr;
			if (single && !showIr && visualImage != null)
			{
				string file = (item != null) ? item.FileName : null;
				if (visualImage.FileName != file)
					visualImage.ShowImage(file);
			}
			if (irImage != null)
				irImage.Visible = showIr;
			if (visualImage != null)
				visualImage.Visible = single && !showIr;
			if (Visible == single)
			{
				Visible = !single;
				if (!single)
					Focus();
			}
			if (showIr)
				irImage.SetFocus();
			else if (single && visualImage != null)
				visualImage.Focus();
		}

		/// <summary>
		/// Saves the IR image of the viewer when it was changed.
		/// </summary>
		private void SaveModifiedImage()
		{
			if (irImage != null && irImage.Modified &&
				(irImage.AutoSave || irImage.WantsToSave() == DialogResult.Yes))
				irImage.Save();
		}

		/// <summary>
		/// Saves and lets go of the shown image before its file is moved, renamed or deleted.
		/// </summary>
		private void ReleaseShownImage()
		{
			SaveModifiedImage();
			shownFile = null;
			if (visualImage != null)
				visualImage.ShowImage(null);
		}

		private void irImage_ImageSaved(object sender, ImageSavedEventArgs e)
		{
			// The saved image gets a new thumbnail.
			foreach (ThermaListViewItem item in Items)
			{
				if (item.FileName == e.FileName)
				{
					item.thumbType = ThumbnailType.WAIT;
					Invalidate(item.Bounds);
					StartThread();
					break;
				}
			}
		}

		#endregion

		#region File operations

		private void PutOnClipboard(DragDropEffects effect)
		{
			string[] files = SelectedFileNames();
			if (files.Length == 0)
				return;
			DataObject data = new DataObject(DataFormats.FileDrop, files);
			data.SetData("Preferred DropEffect", new MemoryStream(BitConverter.GetBytes((int)effect)));
			Clipboard.SetDataObject(data, true);
		}

		private void ToFolder(ShellFileOperation.FileOperations op, string captionKey)
		{
			string[] files = SelectedFileNames();
			if (files.Length == 0)
				return;
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.Description = ThermaResources.GetResourceString(captionKey).Replace("&", "").Replace("...", "");
			dialog.SelectedPath = imageFolder;
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				if (op == ShellFileOperation.FileOperations.FO_MOVE)
					ReleaseShownImage();
				DoFileOperation(op, files, dialog.SelectedPath);
				LoadFolder(op == ShellFileOperation.FileOperations.FO_MOVE ? null : files);
			}
			dialog.Dispose();
		}

		private bool DoFileOperation(ShellFileOperation.FileOperations op, string[] files, string destFolder)
		{
			ShellFileOperation shellOp = new ShellFileOperation();
			shellOp.Operation = op;
			shellOp.SourceFiles = files;
			if (destFolder != null)
			{
				string[] destFiles = new string[files.Length];
				for (int i = 0; i < files.Length; i++)
					destFiles[i] = Path.Combine(destFolder, Path.GetFileName(files[i]));
				shellOp.DestFiles = destFiles;
				// Only a copy or move asks its questions here; Delete has asked its own.
				shellOp.OwnerWindow = Handle;
			}
			return shellOp.DoOperation();
		}

		private static bool RenameFile(string oldFile, string newFile)
		{
			if (string.Compare(oldFile, newFile, true) == 0 && oldFile != newFile)
			{
				// Only the case changes: go through a temporary name.
				string temp = oldFile + ".tmp";
				if (!RenameFile(oldFile, temp))
					return false;
				oldFile = temp;
			}
			try
			{
				if (oldFile != newFile)
					File.Move(oldFile, newFile);
				return true;
			}
			catch
			{
				return false;
			}
		}

		#endregion

		#region Thumbnail thread

		/// <summary>
		/// Starts a thread making the thumbnails of the items still in WAIT, once the list has a
		/// window handle to pass its results through.
		/// </summary>
		private void StartThread()
		{
			StopThread();
			ArrayList work = new ArrayList();
			foreach (ThermaListViewItem item in Items)
			{
				if (item.thumbType == ThumbnailType.WAIT)
					work.Add(item);
			}
			if (work.Count == 0)
				return;
			if (!IsHandleCreated)
			{
				threadPending = true;
				return;
			}
			int gen = generation;
			thumbnailThread = new Thread(delegate() { MakeThumbnails(work, gen); });
			thumbnailThread.IsBackground = true;
			thumbnailThread.Start();
		}

		/// <summary>
		/// Runs on the thumbnail thread. IR images are made on the UI thread through the thumbnail
		/// IR image; other images are read here and handed to the UI thread.
		/// </summary>
		private void MakeThumbnails(ArrayList work, int gen)
		{
			ExifExtractor exif = new ExifExtractor();
			try
			{
				foreach (ThermaListViewItem item in work)
				{
					if (gen != generation)
						return;
					IAsyncResult result = BeginInvoke(new IrThumbnailDelegate(MakeIrThumbnail), new object[] { item, gen });
					while (!result.AsyncWaitHandle.WaitOne(100, false))
					{
						if (gen != generation)
							return;
					}
					if ((bool)EndInvoke(result))
						continue;

					Bitmap bmp = null;
					int width = 0, height = 0;
					string description = null, cameraModel = string.Empty;
					DateTime creationDate = new DateTime(0);
					try
					{
						// From the file (closed again once read): under Mono a stream gives no property items (EXIF)
						using (Image img = Image.FromFile(item.FileName))
						{
							width = img.Width;
							height = img.Height;
							exif.ExtractExifData(img);
							description = exif.GetExifData(ExifExtractor.PropertyTagImageDescription).Trim('\0', ' ');
							cameraModel = exif.GetExifData(ExifExtractor.PropertyTagEquipModel).Trim('\0', ' ');
							string date = exif.GetExifData(ExifExtractor.PropertyTagDateTime).Trim('\0', ' ');
							if (date.Length > 0)
							{
								try
								{
									creationDate = DateTime.ParseExact(date, "yyyy:MM:dd HH:mm:ss", null);
								}
								catch
								{
								}
							}
							float scale = Math.Min(1F, (float)THUMBSIZE / Math.Max(width, height));
							bmp = new Bitmap(Math.Max(1, (int)(width * scale)), Math.Max(1, (int)(height * scale)));
							using (Graphics g = Graphics.FromImage(bmp))
							{
								g.InterpolationMode = InterpolationMode.HighQualityBicubic;
								g.DrawImage(img, 0, 0, bmp.Width, bmp.Height);
							}
						}
					}
					catch
					{
						bmp = null;
					}
					BeginInvoke(new SetThumbnailDelegate(SetThumbnail), new object[] {
						item, gen, bmp, width, height, description, cameraModel, creationDate });
				}
			}
			catch
			{
				// The list was disposed while the thread ran.
			}
		}

		/// <summary>
		/// Runs on the UI thread: makes the thumbnail of an IR image; false when the file is not
		/// one.
		/// </summary>
		private bool MakeIrThumbnail(ThermaListViewItem item, int gen)
		{
			if (gen != generation || item.ListView != this)
				return true;
			if (thumbnailIrImage == null || !thumbnailIrImage.OpenImage(item.FileName))
				return false;
			Bitmap bmp = thumbnailIrImage.GetThumbnail((short)THUMBSIZE, (short)(THUMBSIZE * 3 / 4));
			item.IsIrImage = true;
			SetThumbnail(item, gen, bmp, thumbnailIrImage.ImageWidth, thumbnailIrImage.ImageHeight,
				thumbnailIrImage.GetImageComment(), string.Empty, new DateTime(0));
			return true;
		}

		/// <summary>
		/// Runs on the UI thread: gives the item its thumbnail (INVALID when bmp is null) and data.
		/// </summary>
		private void SetThumbnail(ThermaListViewItem item, int gen, Bitmap bmp,
			int width, int height, string description, string cameraModel, DateTime creationDate)
		{
			if (gen != generation || item.ListView != this)
			{
				if (bmp != null)
					bmp.Dispose();
				return;
			}
			if (item.thumbnailImage != null)
				item.thumbnailImage.Dispose();
			item.thumbnailImage = bmp;
			item.thumbType = (bmp != null) ? ThumbnailType.NORMAL : ThumbnailType.INVALID;
			item.ImageWidth = width;
			item.ImageHeight = height;
			item.ImageDescription = description;
			item.CameraModel = cameraModel;
			item.CreationDate = creationDate;
			Invalidate(item.Bounds);
			// The result panel shows the description of the selected image.
			if (item.Selected && SelectedItems[0] == item)
				base.OnSelectedIndexChanged(EventArgs.Empty);
		}

		#endregion
	}
}
