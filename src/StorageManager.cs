/*
 * Saves and loads BTZ.saveData as XML in one file inside a named storage container, using a state
 * machine polled once per frame. CreateStorageRequest records the operation and picks the starting
 * state. Each UpdateStorage call advances at most one step: show the device selector when the
 * Guide is hidden, wait for it, open the container, wait for that, then run Save or LoadOrCreate.
 * After that step the container is disposed and the state returns to NotSaving. The chosen device
 * is kept, so later requests skip the selector while it stays connected.
 */
using System;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
using com.dreamwagon.axe;
using System.Xml.Serialization;

namespace BTZ
{
    public class StorageManager
    {

        /// <summary>
        /// Created during type initialization, so getInstance returns this one object.
        /// </summary>
        private static StorageManager _instance = new StorageManager();
        private StorageDevice storageDevice;
        /// <summary>
        /// Holds the pending result of whichever Begin call is in progress. It is polled rather
        /// than given a callback.
        /// </summary>
        private IAsyncResult asyncResult;
        private string filename = "BathSaltZombies.dat";
        private string containerName = "BathSaltZombies";
        private StorageContainer storageContainer;

        private SavingState savingState = SavingState.NotSaving;
        private StorageOperation operation = StorageOperation.LoadOrCreate;

        private StorageManager()
        {
            
        }

        public static StorageManager getInstance()
        {
            if (_instance == null)
            {
                _instance = new StorageManager();
            }
            return _instance;
        }


        public SavingState SavingState
        {
            get { return savingState; }
        }

        public StorageOperation Operation
        {
            get { return operation; }
        }

        /// <summary>
        /// Calling this mid-request replaces the operation and moves the state back to a starting
        /// state.
        /// </summary>
        public void CreateStorageRequest(StorageOperation operation)
        {
            this.operation = operation;
            if (storageDevice == null || !storageDevice.IsConnected)
            {
                savingState = SavingState.ReadyToSelectStorageDevice;
            }
            else
            {
                savingState = SavingState.ReadyToOpenStorageContainer;
            }
        }

        public void UpdateStorage()
        {
            switch (savingState)
            {
                case SavingState.ReadyToSelectStorageDevice:
                    // The selector is opened only while no Guide UI is showing. Otherwise the
                    // state stays put and is retried on the next call.
                    if (Guide.IsVisible == false)
                    {
                        asyncResult = StorageDevice.BeginShowSelector(null, null);
                        savingState = SavingState.SelectingStorageDevice;
                    }
                    break;

                case SavingState.SelectingStorageDevice:
                    if (asyncResult.IsCompleted)
                    {
                        // A completed selector may yield no device; the container step then ends
                        // the request.
                        storageDevice = StorageDevice.EndShowSelector(asyncResult);
                        savingState = SavingState.ReadyToOpenStorageContainer;
                    }
                    break;

                case SavingState.ReadyToOpenStorageContainer:
                    // With no device (the selector was cancelled) or a disconnected one the request
                    // ends; a new CreateStorageRequest shows the selector again.
                    if (storageDevice == null || !storageDevice.IsConnected)
                    {
                        savingState = SavingState.NotSaving;
                    } else {
                        asyncResult = storageDevice.BeginOpenContainer(containerName, null, null);
                        savingState = SavingState.OpeningStorageContainer;
                    }
                    break;

                case SavingState.OpeningStorageContainer:
                    if (asyncResult.IsCompleted)
                    {
                        // The container is opened as a separate asynchronous step, and its result
                        // is kept for the load or save step.
                        storageContainer = storageDevice.EndOpenContainer(asyncResult);
                        savingState = SavingState.ReadyToLoadOrCreate;
                    }
                    break;

                case SavingState.ReadyToLoadOrCreate:
                    if (storageContainer == null)
                    {
                        // A null container sends the machine back to reopen it on the next call.
                        savingState = SavingState.ReadyToOpenStorageContainer;
                    }
                    else
                    {
                        // Any exception is only printed. The finally block still disposes the
                        // container and sets NotSaving, so a failed save or load just ends the
                        // request.
                        try
                        {
                            if (operation == StorageOperation.Save)
                            {
                                Save();
                            }
                            else if (operation == StorageOperation.LoadOrCreate)
                            {
                                LoadOrCreate();
                            } else {
                                // An operation other than Save or LoadOrCreate ends the request
                                // without file access.
                                savingState = SavingState.NotSaving;
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine(ex.StackTrace);
                        }
                        finally
                        {
                            if (storageContainer != null)
                            {
                                storageContainer.Dispose();
                            }
                            storageContainer = null;
                            savingState = SavingState.NotSaving;
                        }
                    }
                    break;
            }

        }




        /// <summary>
        /// Requires an open storageContainer.
        /// </summary>
        private void DeleteExisting()
        {
            if (storageContainer.FileExists(filename))
            {
                storageContainer.DeleteFile(filename);
            }
        }

        /// <summary>
        /// Serializes into memory first, so a failure leaves the old file in place. The old file
        /// is then deleted because CreateFile on an existing name is not relied on to overwrite it.
        /// </summary>
        private void Save()
        {
            MemoryStream data = new MemoryStream();
            XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
            serializer.Serialize(data, BTZ.saveData);
            DeleteExisting();
            using (Stream file = storageContainer.CreateFile(filename))
            {
                data.WriteTo(file);
            }
            savingState = SavingState.NotSaving;
        }

        /// <summary>
        /// Returns the deserialized data without assigning BTZ.saveData. FileMode.Open makes a
        /// missing file throw.
        /// </summary>
        private SaveData Load()
        {
            SaveData saveData = null;
            using (Stream file = storageContainer.OpenFile(filename, FileMode.Open))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
                saveData = (SaveData)serializer.Deserialize(file);
            }
            savingState = SavingState.NotSaving;
            return saveData;
        }

        /// <summary>
        /// Expects an open storageContainer, as UpdateStorage provides in the ReadyToLoadOrCreate
        /// state. With no file yet, it writes the current BTZ.saveData as the initial file.
        /// Otherwise it replaces BTZ.saveData with the stored copy.
        /// </summary>
        public void LoadOrCreate()
        {
            if (storageContainer.FileExists(filename) == false) {
                //create
                using (Stream file = storageContainer.CreateFile(filename)) {
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
                    serializer.Serialize(file, BTZ.saveData);
                }
            } else {//load
                using (Stream file = storageContainer.OpenFile(filename, FileMode.Open))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
                    BTZ.saveData = (SaveData)serializer.Deserialize(file);
                }
            }
        }



               

        
    }
}
