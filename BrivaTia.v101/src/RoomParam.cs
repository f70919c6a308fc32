/*
 * Holds the room settings a Recipe carries: airflow, class or grade, status and room type as
 * strings, plus a numeric area with its unit string. Every setter stores a value and raises
 * PropertyChanged only on a real change. Strings compare ordinally and area by double equality. No
 * value is validated, so any string or number is accepted.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrivaTia.v101.Concretes
{
    /// <summary> Room Parameters Values </summary>
    public class RoomParam : INotifyPropertyChanged
    {
        /// <summary>
        /// String fields stay null until assigned; CreateNewEmptyRecipe sets all six fields.
        /// </summary>
        private string _airflow = default;
        private double _area = default;
        private string _areaUnits = default;
        private string _classOrGrade = default;
        private string _roomStatus = default;
        private string _roomType = default;

        /// <summary> Airflow </summary>
        public string airflow
        {
            get => _airflow;
            set
            {
                if (string.Equals(_airflow, value, StringComparison.Ordinal)) return;
                _airflow = value;
                OnPropertyChanged(PropertyChangeArgs.airflow);
            }
        }
        /// <summary> Area </summary>
        public double area
        {
            get => _area;
            set
            {
                // Exact double equality: writing 10 over 10.0 does nothing, but NaN never equals
                // itself, so writing NaN over NaN raises the event each time.
                if (_area == value) return;
                _area = value;
                OnPropertyChanged(PropertyChangeArgs.area);
            }
        }
        /// <summary> Area unit </summary>
        public string areaUnits
        {
            get => _areaUnits;
            set
            {
                if (string.Equals(_areaUnits, value, StringComparison.Ordinal)) return;
                _areaUnits = value;
                OnPropertyChanged(PropertyChangeArgs.areaUnits);
            }
        }
        /// <summary> Classification (ie: 5 or M2) </summary>
        public string classOrGrade
        {
            get => _classOrGrade;
            set
            {
                if (string.Equals(_classOrGrade, value, StringComparison.Ordinal)) return;
                _classOrGrade = value;
                OnPropertyChanged(PropertyChangeArgs.classOrGrade);
            }
        }
        /// <summary> Status (operation) </summary>
        public string roomStatus
        {
            get => _roomStatus;
            set
            {
                if (string.Equals(_roomStatus, value, StringComparison.Ordinal)) return;
                _roomStatus = value;
                OnPropertyChanged(PropertyChangeArgs.roomStatus);
            }
        }
        /// <summary> Standard Room Type (ie: based on standard). Adoptive Recipe, before test must change to block.</summary>
        public string roomType
        {
            get => _roomType;
            set
            {
                if (string.Equals(_roomType, value, StringComparison.Ordinal)) return;
                _roomType = value;
                OnPropertyChanged(PropertyChangeArgs.roomType);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires only when a handler is attached. When this object sits inside a Recipe, these
        /// events do not reach the Recipe's own subscribers.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
