/*
 * Base for the model classes: setters call SetProperty, which stores a new value and raises
 * PropertyChanged only when the value differs from the stored one.
 */
using Lantavex.Base;
using Lantavex.Entity;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace JalnoTro {
	public abstract class BaseModel : INotifyPropertyChanged {
		/// <summary>
		/// Equality is object.Equals, so arrays and collections are compared by reference:
		/// assigning a new byte[] with the same contents still raises the event.
		/// </summary>
		protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName]String propertyName = null) {
			if (object.Equals(storage, value)) {
				return false;
			}

			storage = value;
			this.OnPropertyChanged(propertyName);
			return true;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) {
			var eventHandler = this.PropertyChanged;
			eventHandler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public void RaisePropertyChanged(string propertyName) {
			var eventHandler = this.PropertyChanged;
			eventHandler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

	}
}
