/*
 * Turns layout data stored as comma-separated byte values into a stream for docking a page's
 * panels. GetDockPanelLayout picks the stored string for the requested page and layout type and
 * passes it to GetDockPanelLayoutFromString, which parses each item into a byte and wraps the
 * bytes in a MemoryStream. Errors are not thrown to the caller but returned inside the response.
 */
using SmartAssembly.StringsEncoding;
using System;
using System.Collections.Generic;
using System.IO;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Service.Message;

namespace MelneZo.QuickCPU.Service
{
    class ApplicationPanelLayoutService
    {
        public ApplicationPanelLayoutService()
        {
            //nothing to do
        }
        /// <summary>
        /// Only the memory page is handled; for any other layout type the switch assigns no
        /// LayoutData, yet Success is still set to true.
        /// </summary>
        public GetDockPanelLayoutDataResponse GetDockPanelLayout(DockPanelLayoutConfigurationType layoutType, ApplicationPageType appControl)
        {
            GetDockPanelLayoutDataResponse response = new GetDockPanelLayoutDataResponse();
            try
            {
                if (appControl == ApplicationPageType.Memory)
                {
                    // gets the dock panel layout configuration data for the memory control 
                    // based on the type of layout set (like single row, multi row etc...)
                    switch (layoutType)
                    {
                        case DockPanelLayoutConfigurationType.Simple:
                            response.LayoutData = this.GetDockPanelLayoutFromString(DockPanelLayoutData.MemoryCtrlSimpleLayout);
                            break;

                        case DockPanelLayoutConfigurationType.MultiRow:
                            response.LayoutData = this.GetDockPanelLayoutFromString(DockPanelLayoutData.MemoryCtrlMultiRowLayout);
                            break;

                        case DockPanelLayoutConfigurationType.Hidden:
                            response.LayoutData = this.GetDockPanelLayoutFromString(DockPanelLayoutData.MemoryCtrlHiddenPanelLayout);
                            break;
                    }
                }
                else
                {
                    // Any other page throws here, and the catch below turns this into a failed
                    // response.
                    throw new NotImplementedException(SmartAssembly.StringsEncoding.Strings.Get(107349221) + appControl.ToString() + SmartAssembly.StringsEncoding.Strings.Get(107349236));
                }

                response.Success = true;
            }
            catch (Exception ex)
            {
                // Callers must check Success before using LayoutData, since failures only show up
                // in these fields.
                response.Success = false;
                response.Message = ex.Message;
                response.StackTrace = ex.StackTrace;
            }
            return response;
        }
        /// <summary>
        /// Returns a stream positioned at its start and holding one byte per comma-separated item,
        /// in order.
        /// </summary>
        private Stream GetDockPanelLayoutFromString(string strLayoutData)
        {
            if (strLayoutData != null && strLayoutData != string.Empty)
            {
                //split the comma separated string first
                string[] arrStrLayoutData = strLayoutData.Split(',');
                List<Byte> byteArrLayoutData = new List<Byte>();

                if (arrStrLayoutData.Length > 0)
                {
                    //loop through to the byte array assigment
                    foreach (string strItem in arrStrLayoutData)
                    {
                        Byte byteItem = new Byte();
                        // Each item must be a whole number from 0 to 255; for example "12,255"
                        // gives bytes 12 and 255, while "256" or the empty item left by a trailing
                        // comma fails.
                        if (!Byte.TryParse(strItem, out byteItem))
                        {
                            //convert failed.. throw new exception
                            throw new InvalidCastException(String.Format(SmartAssembly.StringsEncoding.Strings.Get(107349207), strItem));
                        }

                        //add to the byte array 
                        byteArrLayoutData.Add(byteItem);
                    }

                    //after conversion finished, return the memory stream
                    MemoryStream stream = new MemoryStream(byteArrLayoutData.ToArray());
                    stream.Seek(0, SeekOrigin.Begin);

                    return stream;
                }
                else
                {
                    throw new Exception(SmartAssembly.StringsEncoding.Strings.Get(107349114));
                }
            }

            // Null or empty input reaches this throw.
            throw new Exception(SmartAssembly.StringsEncoding.Strings.Get(107349477));
        }
    }
}
