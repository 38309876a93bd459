/*
 * Declares starting and stopping location updates; coordinates arrive through the locationObtained
 * event.
 */
using System;

namespace RalbeTo.Interfaces
{
    public interface ILocation
    {
        void ObtainMyLocation();
        event EventHandler<ILocationEventArgs> locationObtained;
        void StopMyLocation();
    }
}
