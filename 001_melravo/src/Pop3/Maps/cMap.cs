using System;
using System.Diagnostics.CodeAnalysis;
using Populous.Maps;
using melravo.Text;
using System.Runtime.CompilerServices;
using Pop3;

namespace Pop3.Maps
{
    /// <summary>
    /// Managed wrapper over a native map manager. Holds a raw pointer, so every member depends on
    /// pMap staying valid until Dispose releases it.
    /// </summary>
    public class cMap : IDisposable
    {
        /// <summary>
        /// Object slot capacity. Object_DeleteSelected checks against a literal 2000 rather than
        /// this field, so changing it does not change that check.
        /// </summary>
        internal static int nMax_Objects = 2000;

        internal unsafe Populous.Maps.cMapManager* pMap;
        internal cPop3Object[] Pop3ObjectsArray;

        /// <summary>
        /// Allocates a blank native map and wraps each of its 2000 object records.
        /// </summary>
        public unsafe cMap()
        {
            pMap = (Populous.Maps.cMapManager*)Module1.@new((uint)sizeof(Populous.Maps.cMapManager));
            Module1.memset(pMap, 0, (uint)sizeof(Populous.Maps.cMapManager));
            Module1.NewMap(pMap);
            Pop3ObjectsArray = new cPop3Object[nMax_Objects];
            for (int i = 0; i < nMax_Objects; i++)
                Pop3ObjectsArray[i] = new cPop3Object((Populous.Maps.cPop3Object*)((byte*)pMap + 49223 + i * 55), pMap);
        }


        #region Events and Event Stuff

        public delegate void LoadCompleteEvent();
        public event LoadCompleteEvent OnLoadComplete;
        [SpecialName]
        protected void raise_OnLoadComplete() {
            // Copying the event to a local first means a handler removed on another thread between
            // the null check and the call cannot cause a null call.
            LoadCompleteEvent OnLoadComplete = this.OnLoadComplete;
            if (OnLoadComplete != null)
                OnLoadComplete();
        }

        public delegate void LoadFailedEvent();
        public event LoadFailedEvent OnLoadFail;
        [SpecialName]
        protected void raise_OnLoadFail() {
            LoadFailedEvent OnLoadFail = this.OnLoadFail;
            if (OnLoadFail != null)
                OnLoadFail();
        }

        /// <summary>
        /// Called when the map has been saved.
        /// </summary>
        public delegate void SaveSucceededEvent();
        /// <summary>
        /// Called when the map fails to save.
        /// </summary>
        public delegate void SaveCancelledEvent();

        public event SaveCancelledEvent OnSaveCancelled;
        [SpecialName]
        protected void raise_OnSaveCancelled()
        {
            SaveCancelledEvent OnSaveCancelled = this.OnSaveCancelled;
            if (OnSaveCancelled != null)
                OnSaveCancelled();

        }

        /// <summary>
        /// This event uses the SaveCancelledEvent delegate type; the signature is the same, so
        /// handlers for either save event are interchangeable.
        /// </summary>
        public event SaveCancelledEvent OnSaveComplete;
        [SpecialName]
        protected void raise_OnSaveComplete()
        {
            SaveCancelledEvent OnSaveComplete = this.OnSaveComplete;
            if (OnSaveComplete != null)
                OnSaveComplete();

        }
        public delegate void NewMapEvent();
        public event NewMapEvent OnNewMap;
        [SpecialName]
        protected void raise_OnNewMap()
        {
            NewMapEvent OnNewMap = this.OnNewMap;
            if (OnNewMap != null)
                OnNewMap();
        }

        public delegate void ObjectDeletedEvent(int ObjectWithIDX);
        public event ObjectDeletedEvent OnObjectDeleted;
        [SpecialName]
        protected void raise_OnObjectDeleted(int value0)
        {
            ObjectDeletedEvent OnObjectDeleted = this.OnObjectDeleted;
            if (OnObjectDeleted != null)
                OnObjectDeleted(value0);
        }
        #endregion Events and Event Stuff

        /// <summary>
        /// Wraps the address of a field inside the native structure, so the returned string is only
        /// meaningful while the native map is alive.
        /// </summary>
        public cString MapPath { get { unsafe { return new cString(&pMap->SaveAdujustmentsInPath); } } }


        public unsafe bool NewMap()
        {
           // The OnNewMap event is raised only when the native call reports success; on failure no
           // event fires and false is returned.
           if (Module1.NewMap(pMap) ) {
            raise_OnNewMap();
            return true;
          }
          return false;
        }

        /// <summary>
        /// Saves the map to MapPath, or to a file asked for with the save dialog where there is no
        /// path yet or saveAs is set. Raises OnSaveComplete on success, else OnSaveCancelled.
        /// </summary>
        public unsafe bool SaveMap(bool saveAs)
        {
            if (Module1.SaveMap(pMap, saveAs, null))
            {
                raise_OnSaveComplete();
                return true;
            }
            raise_OnSaveCancelled();
            return false;
        }

        /// <summary>
        /// Loads a map from a file asked for with the open dialog; MapPath then names it. Raises
        /// OnLoadComplete on success, else OnLoadFail, leaving the map as it was.
        /// </summary>
        public unsafe bool LoadMap()
        {
            sbyte* path = Module1.BrowseForMapFile(0, false);
            if (path != null)
            {
                bool loaded = Module1.LoadMapFromPath(pMap, path);
                Module1.FreeMemory(path);
                if (loaded)
                {
                    raise_OnLoadComplete();
                    return true;
                }
            }
            raise_OnLoadFail();
            return false;
        }

        /// <summary>
        /// Gets the amount of objects in the object array.
        /// </summary>
        public int MaxObjects { get { return nMax_Objects; } }
       /// <summary>
        /// Sets a Tile index on the map
        ///</summary>
        ///<param name="x">The X Position Of the tile to set</param>
        ///<param name="y">The Y Position Of the tile to set</param>
        ///<param name="value">The Tile Index</param>
        ///<exception cref="System.IndexOutOfRangeException">X must be less than 128.</exception>
        ///<exception cref="System.IndexOutOfRangeException">Y must be less than 128.</exception>
        ///<exception cref="System.NotSupportedException">Value must be less than 1025.</exception>
        public unsafe void LandTile(byte x, byte y, ushort value)
        {
            // The map is 128 by 128 tiles, so valid coordinates are 0 to 127 on each axis.
            if (x > 127)
                throw new System.IndexOutOfRangeException("x must be less than 128, x is " + x);
            if (y > 127)
                throw new System.IndexOutOfRangeException("y must be less than 128, y is " + y);
            // Tile indices run from 0 to 1024 inclusive; 1025 and above are rejected before
            // reaching native code.
            if (value > 1024)
              throw new System.NotSupportedException("value is too large, must be less than 1025, value is " + value);
            // The native call takes y before x, so the arguments are swapped here on purpose to
            // match it.
            Module1.LandTile(pMap, y,x,value);
        }
                /// <summary>
        /// Gets a Tile index on the map
        ///</summary>
        ///<param name="x">The X Position Of the tile to get</param>
        ///<param name="y">The Y Position Of the tile to get</param>
        ///<exception cref="IndexOutOfRangeException">X must be less than 128.</exception>
        ///<exception cref="IndexOutOfRangeException">Y must be less than 128.</exception>
        ///<returns>The Tile Index</returns>
        public unsafe ushort LandTile(byte x, byte y)
        {
            if (x > 127)
                throw new System.IndexOutOfRangeException("x must be less than 128, x is " + x);
            if (y > 127)
                throw new System.IndexOutOfRangeException("y must be less than 128, y is " + y);
            // Same y-then-x argument order as the setter.
            return Module1.LandTile(pMap, y, x);
        }



        /// <summary>
        /// Gets all the objects loaded on the map.
        /// </summary>
        public cPop3Object[] Objects { get { return Pop3ObjectsArray; } }


        #region Object Functions

        /// <summary>
        /// Gets the Last Object IDX on the map
        /// </summary>
        ///<returns>Returns the last object's IDX</returns>
        public unsafe int Object_GetLastObject()
        {
            int ret = Module1.FindLastEmptyMapSlot(pMap);
            return ret;

        }
        /// <summary>
        /// Gets the last free object IDX on the map.
        /// </summary>
        ///<returns>Returns the last object's IDX</returns>
        public unsafe int Object_GetLastFree()
        {
            int ret = Module1.FindFreeMapSlot(pMap);
            return ret;
        }
        /// <summary>
        /// Gets the first free object IDX on the map.
        /// </summary>
        ///<returns>Returns the first object's IDX</returns>
        public unsafe int Object_GetFirstFree()
        {
            int ret = Module1.FindFirstEmptyMapSlot(pMap);
            return ret;
        }
        /// <summary>
        /// Gets the IDX of the currently selected Object IDX
        ///</summary>
        ///<returns>Returns the currently selected object's IDX</returns>
        public unsafe int Object_CurrentSelected()
        {
            return pMap->SelectedObject;
        }
        /// <summary>
        /// Selects the object that Object_DeleteSelected deletes.
        /// </summary>
        /// <param name="idx">The object's slot</param>
        public unsafe void Object_Select(int idx)
        {
            pMap->SelectedObject = idx;
        }
        /// <summary>
        /// Gets the amount of objects loaded into the map.
        /// </summary>
        /// <returns>Returns the amount of Objects in the map.</returns>
        public unsafe uint Object_Count()
        {

            uint count = Module1.CountEmptyMapSlots(pMap);
            return count;

        }
        /// <param name="idx">IDX To Fix</param>
        /// <param name="newIdx">New IDX</param>
        public unsafe void Object_FixTriggers(uint idx, uint newIdx)
        {

            Module1.ReindexMapSlots(this.pMap, idx, newIdx);

        }
        /// <summary>
        /// Sorts the objects in the map
        /// </summary>
        public unsafe void Object_Sort()
        {

            Module1.CompactMapSlots(this.pMap);

        }
        /// <summary>
        /// Deletes the Currently selected object and raises the OnObjectDeleted Event
        /// </summary>
        /// <returns> Little Boolean result thingy</returns>
        public unsafe bool Object_DeleteSelected()
        {
            // Bounds check keeps the index inside the object array; a negative selection means
            // nothing is selected.
            if (pMap->SelectedObject > -1 && pMap->SelectedObject < 2000) {
                // The event is raised before the native shift, so handlers still see the object at
                // its old slot.
                raise_OnObjectDeleted(this.Objects[pMap->SelectedObject].ObjectIDX);
                return Module1.ShiftMapSlots(pMap);
            }
            return false;
        }
        /// <summary>
        /// Adds an object to the map
        /// </summary>
        /// <param name="nType">The Type of Object To Add</param>
        /// <param name="nGroup">The player group of the object</param>
        /// <param name="nTribe">The Tribe of the object</param>
        /// <returns>The IDX of the Object, -1 if failed</returns>
        public int Object_Add(byte nType, byte nGroup, byte nTribe)
        {
            // A negative index from the native search means no free slot; callers get -1 and
            // nothing is written.
            int idx = Object_GetFirstFree();
            if (idx < 0) return -1;
            Objects[idx].Type =  nType;
            Objects[idx].Group =  nGroup;
            Objects[idx].Tribe = nTribe;
            return idx;
        }
        /// <summary>
        /// Query's the map to find an object that matches the parameters.
        /// </summary>
        /// <param name="bShowBlue">Blue Tribe?</param>
        /// <param name="bShowRed">Red Tribe?</param>
        /// <param name="bShowYellow">Yellow Tribe?</param>
        /// <param name="bShowGreen">Green Tribe?</param>
        /// <param name="bShowNeutral">Neutral Tribe?</param>
        /// <param name="bShowWild">Wild Tribe?</param>
        /// <param name="bShamans">Shaman</param>
        /// <param name="bWildmen">Wildmen</param>
        /// <returns></returns>
        public unsafe cPop3Object[] Object_Query(bool bShowBlue, bool bShowRed, bool bShowYellow, bool bShowGreen, bool bShowNeutral, bool bShowWild, bool bWildmen, bool bShamans)
        {
            // The native count sets how many leading slots are scanned, starting from slot 0.
            uint maxRange = Module1.CountEmptyMapSlots(pMap);
            cPop3Object[] myOBJ = new cPop3Object[0];
            // The result grows by one element per match, so a scan over n matches does n array
            // copies.
            for (int i = 0; i < maxRange; i++)
            {
                switch (Objects[i].Tribe)
                {
                    case (int)Pop3Tribe.Blue:
                    case (int)Pop3Tribe.Red:
                    case (int)Pop3Tribe.Yellow:
                    case (int)Pop3Tribe.Green:
                    case (int)Pop3Tribe.Neutral:
                    case (int)Pop3Tribe.WildMen:
                        // Each tribe flag admits the objects of its own tribe.
                        if ((Objects[i].Tribe == (byte)Pop3Tribe.Blue && bShowBlue) || (Objects[i].Tribe == (byte)Pop3Tribe.Red && bShowRed) || (Objects[i].Tribe == (byte)Pop3Tribe.Yellow && bShowYellow) || (Objects[i].Tribe == (byte)Pop3Tribe.Green && bShowGreen) || (Objects[i].Tribe == (byte)Pop3Tribe.Neutral && bShowNeutral) || (Objects[i].Tribe == (byte)Pop3Tribe.WildMen && bShowWild))
                        {
                            // A type-F object is skipped unless bShamans is set, and a type-G
                            // object is skipped unless bWildmen is set.
                            if ((Module1.IsPop3TypeF(Objects[i].pObj) && bShamans == false) || (Module1.IsPop3TypeG(Objects[i].pObj) && !bWildmen))
                                continue;
                            Array.Resize(ref myOBJ, myOBJ.Length + 1);
                            // Builds a fresh wrapper pointing into the native object table. The
                            // object at slot i sits at the table's base offset plus i times 55,
                            // the stride of one record, so slot 2 is at 49223 + 110 = 49333.
                            myOBJ[myOBJ.Length - 1] = new cPop3Object((Populous.Maps.cPop3Object*)((byte*)pMap + 49223 + i * 55), pMap);
                        }
                        continue;
                    default:
                        // A tribe value outside the known set aborts the whole query instead of
                        // being skipped.
                        throw new Exception(string.Format("Unknown tribe value : {0}.", Objects[i].Tribe));
                }            
            }
            return myOBJ;
        }
        /// <summary>
        /// Query's the map to find an object that matches the parameters.
        /// </summary>
        /// <param name="bShowBlue">Blue Tribe?</param>
        /// <param name="bShowRed">Red Tribe?</param>
        /// <param name="bShowYellow">Yellow Tribe?</param>
        /// <param name="bShowGreen">Green Tribe?</param>
        /// <param name="bShowNeutral">Neutral Tribe?</param>
        /// <param name="bShowWild">Wild Tribe?</param>
        /// <returns></returns>
        public unsafe cPop3Object[] Object_Query(bool bShowBlue, bool bShowRed, bool bShowYellow, bool bShowGreen, bool bShowNeutral, bool bShowWild)
        {
            // Passing true for both kind flags means no shamans or wildmen are filtered out.
            return Object_Query(bShowBlue, bShowRed, bShowYellow, bShowGreen, bShowNeutral, bShowWild, true, true);
        }
        ///<summary>
        ///Query's the map to find an object that matches the parameters.
        ///</summary>
        ///<param name="bShowBlue">Blue Tribe?</param>
        ///<param name="bShowRed">Red Tribe?</param>
        ///<param name="bShowYellow">Yellow Tribe?</param>
        ///<param name="bShowGreen">Green Tribe?</param>
        ///<returns></returns>
        public unsafe cPop3Object[] Object_Query(bool bShowBlue, bool bShowRed, bool bShowYellow, bool bShowGreen)
        {
            // Neutral is excluded and wild is included.
            return Object_Query(bShowBlue, bShowRed, bShowYellow, bShowGreen, false, true, true, true);
        }
        #endregion

        private unsafe void ReleaseMap()
        {
            // Clearing pMap after the delete lets this run again without freeing the native
            // manager twice.
            if (pMap != null)
                Module1.DeleteMapManager(pMap, 1u);
            pMap = null;
        }

        /// <summary>
        /// Disposes of the cMap Class.
        /// </summary>
        /// <param name="disposing">Disposing?</param>
        protected virtual void Dispose(bool disposing)
        {
            // Native memory is freed only on the disposing path. No finalizer is shown, so a cMap
            // that is never disposed keeps its native manager.
            if (disposing)
            {
                ReleaseMap();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);

        }
    }
}
