/*
 * Wraps an infrared image viewer control and its SDK interfaces so the application can open,
 * adjust, rotate, zoom and save a thermal image. The viewer's SDK object is cast to whichever
 * interface a call needs. Viewer events rebuild the cached lists of analysis symbols and isotherms
 * and raise this class's own NewImage, AnalysisUpdated and ImageSaved events. A shared modified
 * flag follows edits: loading and saving clear it, while parameter changes and viewer updates set
 * it. Unit and zoom changes are bracketed by flags so that they alone do not mark an unmodified
 * image as changed.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MTXSDKLib;
using Infragistics.Win.UltraWinStatusBar;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Represents a new Image event
	/// </summary>
	public delegate void NewIRImageEventHandler( object sender, EventArgs e );

	/// <summary>
	/// Represents a Analysis event
	/// </summary>
	public delegate void AnalysisUpdatedEventHandler( object sender, EventArgs e);

	/// <summary>
	/// Represents a Image Saved event
	/// </summary>
	public delegate void ImageSavedEventHandler( object sender, ImageSavedEventArgs e );

	/// <summary>
	/// Wrapper class that encapsulates all the calls to the SDK
	/// </summary>
	public class ThermaIRImage
	{
		/// <summary>
		/// New Image event delegate
		/// </summary>
		public event NewIRImageEventHandler NewImage;

		/// <summary>
		/// Analysis updated event delegate
		/// </summary>
		public event AnalysisUpdatedEventHandler AnalysisUpdated;

		/// <summary>
		/// Image Saved event delegate
		/// </summary>
		public event ImageSavedEventHandler ImageSaved;

		/// <summary>
		/// Declare all constants
		/// </summary>
		public enum DIBFLAGS 
		{ 
			/// <summary>
			/// The values are powers of two, so they can be OR-ed together; for example, DIB_IMAGE
			/// | DIB_WITH_SCALE gives 5.
			/// </summary>
			DIB_IMAGE	    = 1,
			DIB_WITH_ANALYSIS = 2,
			DIB_WITH_SCALE    = 4 
		};

		/// <summary>
		/// Each value is cast to short and handed to SaveImgFile by Save and SaveAs.
		/// </summary>
		public enum ImageFormat
		{
			OriginalFormat = 1,
			BmpFormat	   = 2,
			JpgFormat	   = 3,
			BmpAnaFormat   = 4
		};

		/// <summary>
		/// DisableZoom assigns this to the SDK's DisableItems property.
		/// </summary>
		public const int ZoomDisabled = 1;


		/// <summary>
		/// RotateLeft and RotateRight pass these values to the SDK's Turn call.
		/// </summary>
		private const int rotateLeft  = 3;
		private const int rotateRight = 1;

		#region Variables
		private AxAlroTec.AxCNexIRViewer axCNexIRViewer;
		/// <summary>
		/// The file that Save overwrites and that the parameterless ChangePalette reopens.
		/// OpenImage sets it before it tries to load, so it is updated even when the load fails.
		/// </summary>
		private string currentFilename = "";
		private bool autoSave = false;
		/// <summary>
		/// Cleared by OpenImage and a successful Save. Set by SetObjectParameters, by every
		/// AnalysisUpdated from the viewer, and by ImageUpdated unless a unit or zoom change is in
		/// progress.
		/// </summary>
		private bool modified = false;
		/// <summary>
		/// True only while a unit setter is pushing its value into the viewer, so that an
		/// ImageUpdated raised during that assignment can tell the cause.
		/// </summary>
		private bool unitModified = false;
		private bool zoomModified = false;

		/// <summary>
		/// Must be assigned, with at least five panels, before the viewer raises FlyingSpotChanged,
		/// because that handler writes to Panels[4].
		/// </summary>
		public UltraStatusBar ultraStatusBar;

		private int distanceUnit;
		private int temperatureUnit;
		private bool showFlyingSpot;
		private TextComments textComments;
		private AnalyzeSymbols analyzeSymbols;
		private string paletteFile;
		

		/// <summary>
		/// Cached viewport size: OpenImage overwrites it with the loaded image's viewport extent,
		/// and the ImageWidth and ImageHeight setters overwrite it too.
		/// </summary>
		private int width;
		private int height;
        
		#endregion

		/// <summary>
		/// Subscribes to the viewer's analysis, image and flying-spot events once, so any later
		/// change made inside the control flows back into the cached symbol lists and the status
		/// bar.
		/// </summary>
		public ThermaIRImage( AxAlroTec.AxCNexIRViewer axCNexIRViewer )
		{
			textComments   = new TextComments();
			analyzeSymbols = new AnalyzeSymbols();

			this.axCNexIRViewer = axCNexIRViewer;
			this.axCNexIRViewer.AnalysisUpdated += new AxAlroTec._INexIRViewerEvents_AnalysisUpdatedEventHandler(axCNexIRViewer_AnalysisUpdated);
			this.axCNexIRViewer.ImageUpdated += new EventHandler(axCNexIRViewer_ImageUpdated);
			this.axCNexIRViewer.FlyingSpotChanged += new AxAlroTec._INexIRViewerEvents_FlyingSpotChangedEventHandler(axCNexIRViewer_FlyingSpotChanged);
		}

		#region Properties
		
		public bool AutoSave
		{
			get
			{
				return autoSave;
			}
			set
			{
				autoSave = value;
			}
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		public int DistanceUnit
		{
			get
			{
				return distanceUnit;
			}
			set
			{
				// The flag is raised only around the DistUnit assignment. An image update that the
				// viewer raises during the assignment therefore does not mark an unmodified image
				// as modified.
				unitModified = true;
				distanceUnit = value;
				axCNexIRViewer.DistUnit = (short)value;
				unitModified = false;
			}
		}

		public string Palette
		{
			get
			{
				return paletteFile;
			}
		}

		public int TemperatureUnit
		{
			get
			{
				return temperatureUnit;
			}
			set
			{
				unitModified = true;
				temperatureUnit = value;
				axCNexIRViewer.TempUnit = (short)value;
				unitModified = false;
			}
		}

		public bool ShowFlyingSpot
		{
			get
			{
				return showFlyingSpot;
			}
			set
			{
				showFlyingSpot = value;
				// The SDK takes 1 to enable the flying-spot readout and 0 to disable it.
				if( showFlyingSpot )
					axCNexIRViewer.EnableFlyingSpot( 1 );
				else
					axCNexIRViewer.EnableFlyingSpot( 0 );
			}
		}

		public int ImageHeight
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
				// Updates both the cache and the control; SetSize, by contrast, resizes only the
				// control and leaves this cache as it is.
				axCNexIRViewer.Height = height;
			}
		}

		public int ImageWidth
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
				axCNexIRViewer.Width = width;
			}
		}

		public int ImageTop
		{
			get
			{
				return axCNexIRViewer.Top;
			}
			set
			{
				axCNexIRViewer.Top = value;
			}
		}

		public int ImageLeft
		{
			get
			{
				return axCNexIRViewer.Left;
			}
			set
			{
				axCNexIRViewer.Left = value;
			}
		}

		public AnalyzeSymbols Analysis
		{
			get
			{
				return analyzeSymbols;
			}
		}

		public TextComments TextComments
		{
			get
			{
				return textComments;
			}
		}

		#endregion

		/// <summary>
		/// Refresh the viewer.
		/// </summary>
		public void Refresh( )
		{
			axCNexIRViewer.Refresh();
		}

		/// <summary>
		/// Gets or sets if the viewer is visible
		/// </summary>
		public bool Visible
		{
			get
			{
				return axCNexIRViewer.Visible;
			}
			set
			{
				axCNexIRViewer.Visible = value;
			}
		}

		/// <summary>
		/// Sets the size of the viewer
		/// </summary>
		/// <param name="width">Width in pixels</param>
		/// <param name="height">Height in pixels</param>
		public void SetSize( int width, int height )
		{
			axCNexIRViewer.Width = width;
			axCNexIRViewer.Height = height;
		}

		/// <summary>
		/// Sets the position of the viewer
		/// </summary>
		/// <param name="left">Left (x) position in pixels</param>
		/// <param name="top">Top (y) position in pixels</param>
		public void SetPos( int left, int top )
		{
			axCNexIRViewer.Left = left;
			axCNexIRViewer.Top = top;
		}

		/// <summary>
		/// Load an Image
		/// </summary>
		/// <param name="fileName">Path to the file</param>
		public bool OpenImage( string fileName )
		{
			// A null name throws before currentFilename changes; an empty name goes on to the SDK.
			if( fileName == null )
				throw new ArgumentNullException();

			currentFilename = fileName;
            
			try
			{
				int ret = 0;
				// A user-chosen palette is applied after the image opens, so it replaces whatever
				// palette the file brings.
				if( paletteFile != "" && paletteFile != null )
				{
					ret = axCNexIRViewer.OpenIRImage( fileName );
					IMtxPalette mtxPalette = (IMtxPalette)axCNexIRViewer.IMtxIRSDK;
					mtxPalette.LoadFromFile( paletteFile );
				}
				else if( fileName.ToLower().EndsWith(".img") )
				{
					// With no custom palette, a file ending in .img (any case) gets the registry
					// palette folder's Iron.pal loaded before the image is opened.
					string currentPaletteFile = ThermaRegistry.GetPalettePath();
					currentPaletteFile += "\\Iron.pal";
					IMtxPalette mtxPalette = (IMtxPalette)axCNexIRViewer.IMtxIRSDK;
					mtxPalette.LoadFromFile( currentPaletteFile );

					ret = axCNexIRViewer.OpenIRImage( fileName );
				}
				else
				{
					ret = axCNexIRViewer.OpenIRImage( fileName );
				}

				// The SDK signals a failed open with 0. The method returns false without raising
				// events, leaving currentFilename already pointing at the new name.
				if( ret == 0 )
				{
					modified = false;
					return false;
				}

				IMtxImage3 img = (IMtxImage3)axCNexIRViewer.IMtxIRSDK;
				int viewPortStart;
				int viewPortEnd;
				// The size is the viewport's end minus its start on each axis; for example, x0 = 0
				// and x = 320 give a width of 320.
				img.GetImageInfoAsLong( (short)StatusInfo.stiViewPort_x0, out viewPortStart );
				img.GetImageInfoAsLong( (short)StatusInfo.stiViewPort_x,  out viewPortEnd ); 
				this.width = viewPortEnd - viewPortStart;

				img.GetImageInfoAsLong( (short)StatusInfo.stiViewPort_y0, out viewPortStart );
				img.GetImageInfoAsLong( (short)StatusInfo.stiViewPort_y,  out viewPortEnd ); 
				this.height = viewPortEnd - viewPortStart;
				
				// The factor equals the current zoom, so SetZoom is skipped. The call then only
				// shows labels at zoom 1 and hides them at any other zoom.
				Zoom(GetZoomFactor());
			}
			catch
			{
				// Any SDK exception also returns false, before text comments are read or events
				// raised.
				return false;
			}

			// Text comments are read only after a successful open, and before NewImage, so that
			// handlers see the new comment list.
			ExtractTextComments();

			if( NewImage != null )
				NewImage( this, EventArgs.Empty );

			if( AnalysisUpdated != null )
				AnalysisUpdated( this, EventArgs.Empty );

			// Cleared last, so any modified flag set by viewer events during loading is reset.
			modified = false;

			return true;
		}
		
		public int GetImageTime()
		{
			int time = 0;
			try 
			{
				IMtxImage3 img = (IMtxImage3)axCNexIRViewer.IMtxIRSDK;
				// Returns 0 if the SDK interface or call fails.
				img.GetImageInfoAsLong( (short)StatusInfo.stiTime, out time );
			
			}
			catch
			{
                
			}
			return time;
		}

		/// <summary>
		/// Gets all the relevant object parameters values.
		/// </summary>
		/// <param name="objParams">Object Parameters</param>
		public void GetObjectParameters( ObjectParameters objParams )
		{
			try
			{
				// On an exception, objParams keeps whatever fields were filled before the failing
				// call.
				IMtxImage5 img = (IMtxImage5)axCNexIRViewer.IMtxIRSDK;

				objParams.Emis		 = img.Emissivity;
				objParams.Distance	 = img.ObjectDistance;
				objParams.AtmTemp	 = img.AtmTemp;
				// The reflected temperature maps to the SDK's ambient temperature.
				objParams.ReflTemp	 = img.AmbTemp;
				objParams.RelHum	 = img.RelHum;

				img.GetMinMaxEmissivity  ( out objParams.minEmis,      out objParams.maxEmis );
				img.GetMinMaxDistance    ( out objParams.minDistance,  out objParams.maxDistance );
				img.GetMinMaxAtmTemp     ( out objParams.minAtmTemp,   out objParams.maxAtmTemp );
				img.GetMinMaxAmbientTemp ( out objParams.minReflTemp,  out objParams.maxReflTemp );
				img.GetMinMaxRelHum      ( out objParams.minRelHum,    out objParams.maxRelHum );

				objParams.TempUnit = img.TempUnitStr;
				objParams.DistUnit = img.DistUnitStr;
			}
			catch
			{
                
			}
		}

		/// <summary>
		/// Sets all the relevant object parameters values.
		/// </summary>
		/// <param name="objParams">Object Parameters</param>
		public void SetObjectParameters( ObjectParameters objParams )
		{
			try
			{
				IMtxImage img = (IMtxImage)axCNexIRViewer.IMtxIRSDK;
				img.Emissivity	    = objParams.Emis;
				img.ObjectDistance  = objParams.Distance;
				img.AtmTemp		    = objParams.AtmTemp;
				img.AmbTemp			= objParams.ReflTemp;
				img.RelHum		    = objParams.RelHum;

				// Reached only if all five assignments succeed; a failure leaves the modified flag
				// unchanged.
				modified = true;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Asks if we want to save the image.
		/// </summary>
		public DialogResult WantsToSave()
		{
			// The registry auto-save setting answers Yes without showing the dialog.
			if ( ThermaRegistry.AutoSave() )
				return System.Windows.Forms.DialogResult.Yes;

			String msg   = ThermaResources.GetResourceString( "msgSaveImage" );
			String title = ThermaResources.GetResourceString( "dlgSaveImage" );

			return MessageBox.Show( msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question );
		}

		/// <summary>
		/// Sets the image comment
		/// </summary>
		public void SetImageComment( string imageComment )
		{
			try
			{
				IMtxImage4 img = (IMtxImage4)axCNexIRViewer.IMtxIRSDK;
				img.ImageDescription = imageComment;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets the user comment
		/// </summary>
		public void SetUserComment( string userComment )
		{
			try
			{
				IMtxImage6 img = (IMtxImage6)axCNexIRViewer.IMtxIRSDK;
				img.UserComment = userComment;
			}
			catch
			{
			}
		}

		
		
		#region Image Operations

		/// <summary>
		/// Saves the current image
		/// </summary>
		public void Save()
		{
			try
			{
				IMtxImage4 img = (IMtxImage4)axCNexIRViewer.IMtxIRSDK;
				// Overwrites the file the image was loaded from, in the format it already had.
				// ImageSaved fires only after SaveImgFile returns.
				img.SaveImgFile( this.currentFilename, (short)ImageFormat.OriginalFormat );
				if( ImageSaved != null )
					ImageSaved( this, new ImageSavedEventArgs( this.currentFilename ) );
				modified = false;
			}
			catch( Exception e )
			{
				// The user is told; the image stays modified.
				MessageBox.Show( e.Message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}


		/// <summary>
		/// Save Image to a new file
		/// </summary>
		/// <param name="fileName">filename path</param>
		/// <param name="imageFormat">format</param>
		public void SaveAs( string fileName, ThermaIRImage.ImageFormat imageFormat )
		{
			try
			{
				IMtxImage4 img = (IMtxImage4)axCNexIRViewer.IMtxIRSDK;
				// Neither the modified flag nor currentFilename changes, so a later Save still
				// targets the original file.
				img.SaveImgFile( fileName, (short)imageFormat );
			}
			catch( Exception e )
			{
				MessageBox.Show( e.Message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		#endregion

		/// <summary>
		/// Rotate image 90 degrees to the left
		/// </summary>
		public void RotateLeft() 
		{
			try
			{
				IMtxImage6 img = (IMtxImage6)axCNexIRViewer.IMtxIRSDK;
				img.Turn( rotateLeft );
				// The turned image is written straight back to its file. Save shows its own error
				// box, so this catch covers only the cast and Turn.
				Save();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Rotate image 90 degrees to the right
		/// </summary>
		public void RotateRight() 
		{
			try
			{
				IMtxImage6 img = (IMtxImage6)axCNexIRViewer.IMtxIRSDK;
				img.Turn( rotateRight );
				Save();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Zoom the image to a specified factor.
		/// </summary>
		/// <param name="zoomFactor">1 = 100%</param>
		public void Zoom( float zoomFactor )
		{
			try
			{
				IMtxDib4 dib = (IMtxDib4)axCNexIRViewer.IMtxIRSDK;

				// Labels are shown only at 100% zoom.
				if( zoomFactor != 1 )
					axCNexIRViewer.HideLabels( 1 );
				else
					axCNexIRViewer.HideLabels( 0 );

				float currZoom = GetZoomFactor();
				if( currZoom != zoomFactor )
				{
					// The flag brackets SetZoom so that an ImageUpdated raised during the call
					// keeps an unmodified image unmodified.
					this.zoomModified = true;
					dib.SetZoom( zoomFactor, 0, 0 );
					this.zoomModified = false;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Retrieves the current zoom factor.
		/// </summary>
		public float GetZoomFactor()
		{
			float zoomFactor = 0.0f;
			try
			{
				IMtxDib4 dib = (IMtxDib4)axCNexIRViewer.IMtxIRSDK;
				// The two extra outputs of GetZoom are discarded; on failure the method returns 0.
				dib.GetZoom( out zoomFactor, out Single dummy1, out Single dummy2 );
			}
			catch
			{
			}

			return zoomFactor;
		}

		#region Helper Methods

		/// <summary>
		/// Extracts all the text comments from the current image and stores them in an Analysis container
		/// </summary>
		private void ExtractTextComments()
		{
			try
			{
				// The list is cleared first, so a failure mid-loop leaves only the comments read
				// so far.
				textComments.Clear();

				IMtxImage3 img = (IMtxImage3)axCNexIRViewer.IMtxIRSDK;
				int noOfCmts = img.GetNumberOfTextCmts();

				for( int i = 0; i < noOfCmts; i++ )
				{
					string name, value;

					int ret = img.GetTextCmt( i, out name, out value );
					// Here, a return of 0 means the comment was read; entries that return anything
					// else are skipped.
					if( ret == 0 )
					{
						textComments.AddTextComment( new TextComment(name, value) );
					}
					Marshal.FreeBSTR( Marshal.StringToBSTR(name) );
					Marshal.FreeBSTR( Marshal.StringToBSTR(value) );
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Extracts all the analysis from the current image and stores them in an Analysis container
		/// </summary>
		private void ExtractAnalysis()
		{
			try
			{
				// ExtractIsotherms appends without clearing, so it must run after this method to
				// avoid duplicates.
				analyzeSymbols.Clear();
				IMtxAnalysis3 ana = (IMtxAnalysis3)axCNexIRViewer.IMtxIRSDK;
				int count = ana.GetAnalysisCount();
				for( int index = 0; index < count; index++ )
				{
					int sType;
					double dVal;
					short state;
					string sUserName;

					int ret = ana.GetAnalysisAsLong( index, (short)IdVar.varType, out sType );
					// Entries whose type cannot be read are skipped entirely.
					if( ret == 0)
					{
                        
						if( sType == (int)AnalysisType.anaFlag )
						{
							ana.GetAnalysisAsString( index, (short)IdVar.varAll, out sUserName );
							// Flag names come from the full variable string with these fragments
							// removed; for example, "ana.F1.temp" becomes "F1".
							sUserName = sUserName.Replace( "ana.", "" );
							sUserName = sUserName.Replace( ".temp", "" );
							sUserName = sUserName.Replace( "ir.", "" );
						}
						else
							ana.GetAnalysisAsString( index, (short)IdVar.varUserName, out sUserName );

						AnalyzeSymbol analyzeSymbol = new AnalyzeSymbol( sUserName, sType, temperatureUnit );
						
						// Point and flag symbols carry a single temperature, while area-like
						// shapes carry minimum, maximum and average temperatures, each from a
						// different output slot with its own limit state.
						switch( sType )
						{
							case (int)AnalysisType.anaPoint:
								ana.GetAnalysisAsOutput( index, (short)IdVar.varOutput4, out dVal, out state );
								analyzeSymbol.Temp = dVal;
								analyzeSymbol.TempState = state;
								break;
							case (int)AnalysisType.anaArea:
							case (int)AnalysisType.anaEllipse:
							case (int)AnalysisType.anaLine:
							case (int)AnalysisType.anaPerson:
							case (int)AnalysisType.anaRectangle:
								ana.GetAnalysisAsOutput( index, (short)IdVar.varOutput2, out dVal, out state );
								analyzeSymbol.MinTemp = dVal;
								analyzeSymbol.MinTempState = state;
								
								ana.GetAnalysisAsOutput( index, (short)IdVar.varOutput3, out dVal, out state );
								analyzeSymbol.MaxTemp = dVal;
								analyzeSymbol.MaxTempState = state;
								
								ana.GetAnalysisAsOutput( index, (short)IdVar.varOutput5, out dVal, out state );
								analyzeSymbol.AvgTemp = dVal;
								analyzeSymbol.AvgTempState = state;
								break;
							case (int)AnalysisType.anaFlag:
								ana.GetAnalysisAsOutput( index, (short)IdVar.varOutput18, out dVal, out state );
								analyzeSymbol.Temp = dVal;
								analyzeSymbol.TempState = state;
								break;
						}

						analyzeSymbols.AddAnalyzeSymbol( analyzeSymbol );
						Marshal.FreeBSTR( Marshal.StringToBSTR(sUserName) );
					}
				}	
			}			
			catch
			{    
			}
			// Sorting runs even after an exception, so a partial list is still ordered.
			analyzeSymbols.Sort();
		}

		/// <summary>
		/// Extracts all the isotherms
		/// </summary>
		private void ExtractIsotherms()
		{
			// Isotherms are collected and sorted separately, then appended after the already
			// sorted analysis symbols. The combined list therefore reads analyses first, then
			// isotherms.
			AnalyzeSymbols iso = new AnalyzeSymbols();
			try
			{
				IMtxIsotherm mtxIsotherm = (IMtxIsotherm)axCNexIRViewer.IMtxIRSDK;
				short size = 0;
				mtxIsotherm.GetCount( out size );
				for( short i=0; i<size; i++ )
				{
					int id = 0;
					mtxIsotherm.GetIdFromIndex( i, out id );

					int sType = 0;
					string sUserName;
					double minTemp = 0;
					double maxTemp = 0;

					mtxIsotherm.GetInfo( id, out sType, out sUserName, out minTemp, out maxTemp );
					AnalyzeSymbol analyzeSymbol = new AnalyzeSymbol( sUserName, (int)AnalysisType.anaIsotherm, temperatureUnit );
					analyzeSymbol.IsoType    = sType;
					analyzeSymbol.MinTemp    = minTemp;
					analyzeSymbol.MaxTemp    = maxTemp;
					// The isotherm info call provides no limit state, so both states are set to
					// within limits.
					analyzeSymbol.MinTempState = (short)AnalysisResult.arWithinLimits;
					analyzeSymbol.MaxTempState = (short)AnalysisResult.arWithinLimits;
					iso.AddAnalyzeSymbol( analyzeSymbol );
					Marshal.FreeBSTR( Marshal.StringToBSTR(sUserName) );
				}
			}
			catch
			{
			}

			iso.Sort();
			foreach( AnalyzeSymbol analyzeSymbol in iso )
                analyzeSymbols.AddAnalyzeSymbol( analyzeSymbol );
		}

		/// <summary>
		/// Reload all changes after the state has been changed in the Viewer
		/// </summary>
		private void axCNexIRViewer_AnalysisUpdated(object sender, AxAlroTec._INexIRViewerEvents_AnalysisUpdatedEvent e)
		{
			ExtractAnalysis();
			ExtractIsotherms();

			if( AnalysisUpdated != null )
				AnalysisUpdated( this, EventArgs.Empty );

			// Any analysis change from the viewer marks the image modified, regardless of the unit
			// and zoom flags.
			modified = true;
		}

		/// <summary>
		/// Reload all changes after the the image has been updated
		/// </summary>
		private void axCNexIRViewer_ImageUpdated(object sender, EventArgs e)
		{
			ExtractAnalysis();
			ExtractIsotherms();

			// A unit or zoom change on an unmodified image keeps it unmodified; every other image
			// update marks it modified.
			if( (unitModified || zoomModified) && !modified )
			{
				// For example, if the image is unmodified and zoomModified is true, it stays
				// unmodified; if the image was already modified, it stays modified.
				modified = false;
			}
			else
				modified = true;
		}

		#endregion

		#region Event Handler
		private void axCNexIRViewer_FlyingSpotChanged(object sender, AxAlroTec._INexIRViewerEvents_FlyingSpotChangedEvent e)
		{
			// The fifth status bar panel shows the temperature text under the flying spot.
			ultraStatusBar.Panels[4].Text = e.bsNewValue;
			Marshal.FreeBSTR( Marshal.StringToBSTR(ultraStatusBar.Panels[4].Text) );
		}

		public string GetImageComment()
		{
			string imageComment = string.Empty;
			try
			{
				IMtxImage4 img = (IMtxImage4)axCNexIRViewer.IMtxIRSDK;
				imageComment = img.ImageDescription;
			
			}
			catch
			{
			}
			// Both a failed read and a null description yield an empty string.
			if( imageComment == null )
				return string.Empty;
			return imageComment;

		}
		public string GetUserComment()
		{
			string userComment = string.Empty;
			try
			{
				IMtxImage6 img = (IMtxImage6)axCNexIRViewer.IMtxIRSDK;
				userComment = img.UserComment;
			
			}
			catch
			{
			}
			// Both a failed read and a null comment yield an empty string.
			if( userComment == null )
				return string.Empty;
			return userComment;
		}

		public void AutoAdjust()
		{
			try
			{
				IMtxDib3 dib = (IMtxDib3)axCNexIRViewer.IMtxIRSDK;
				dib.AutoAdjust();
			}
			catch
			{
			}
		}

		public System.Drawing.Bitmap GetBitmap( int method, int dimensions )
		{
			int hBmp = 0;
			Bitmap bmp = null;
			try
			{
				IMtxDib3 dib = (IMtxDib3)axCNexIRViewer.IMtxIRSDK;
				// The SDK returns a GDI bitmap handle. After FromHbitmap builds the managed
				// Bitmap, the handle is released with DeleteObject, and any failure returns null.
				hBmp = dib.GetBitmap( method, dimensions );
				bmp = System.Drawing.Image.FromHbitmap( (IntPtr)hBmp );
				DeleteObject( (IntPtr)hBmp );
			}
			catch
			{
			}
			return bmp;
		}

		public System.Drawing.Bitmap GetThumbnail( short width, short height )
		{
			Bitmap bmp = null;
            int hBmp = 0;
			try
			{
				IMtxDib3 dib = (IMtxDib3)axCNexIRViewer.IMtxIRSDK;
				// Same handle handling as GetBitmap: the managed copy is built, the GDI handle is
				// deleted, and null is returned on failure.
				hBmp = dib.GetThumbNail( width, height );
				bmp = System.Drawing.Image.FromHbitmap( (IntPtr)hBmp );
				DeleteObject( (IntPtr)hBmp );
			}
			catch
			{
			}
			return bmp;
		}

		public void ChangePalette( string palette )
		{
			try
			{
				// The name is stored before loading, so OpenImage applies it to later images even
				// if this load throws.
				paletteFile = palette;
				IMtxPalette mtxPalette = (IMtxPalette)axCNexIRViewer.IMtxIRSDK;
				mtxPalette.LoadFromFile( paletteFile );
			}
			catch
			{
			}
		}

		public void ChangePalette(  )
		{
			// Clearing the palette makes OpenImage fall back to the file's own palette, or
			// Iron.pal for .img files, when it reloads the current image. Unsaved changes are not
			// saved first.
			this.paletteFile = string.Empty;
			this.OpenImage( this.currentFilename );
		}

		public void SetFocus()
		{
			axCNexIRViewer.Focus();
		}

		public void DisableZoom()
		{
			try
			{
				IMtxImage4 img = (IMtxImage4)axCNexIRViewer.IMtxIRSDK;
				img.DisableItems = ZoomDisabled;
			}
			catch
			{
			}
		}
		#endregion

		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);

		public bool RunningXpOrLater() 
		{
			Version version = System.Environment.OSVersion.Version;
			// True for Windows version 5.1 or higher; for example, 6.1 gives true and 5.0 gives
			// false.
			if (version.Major > 5 || (version.Major == 5 && version.Minor >= 1))
				return true;
			return false;
		}
	}

	/// <summary>
	/// Event args for the Image Saved event
	/// </summary>
	public class ImageSavedEventArgs : System.EventArgs
	{
		private string filename;

		public ImageSavedEventArgs( string filename )
		{
			// Save passes the file it just wrote, which is the path the image was opened from.
			this.filename = filename;
		}

		public string FileName
		{
			get
			{
				return this.filename;
			}
		}
	}

}
