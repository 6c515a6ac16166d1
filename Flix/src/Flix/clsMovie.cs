/*
 * Holds one movie's details and poster bytes, and saves itself through clsDatabase.SaveMovie.
 * Movies are ordered by MovieID alone, which lets arrays of them be sorted. All string fields
 * start empty and the ID starts at zero, so a new instance never returns null text, but its poster
 * does.
 */
namespace Flix
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Handles all Movie objects
    /// </summary>
    internal class clsMovie : IComparable
    {
        #region "Variables"

        private int _movieID = 0;
        private string _movieName = "";
        private string _movieCert = "";
        private string _movieSynopsis = "";
        private string _movieRuntime = "";
        /// <summary>
        /// Unlike the other fields, the poster has no initial value and stays null until a caller
        /// sets it.
        /// </summary>
        private byte[] _moviePoster;
        private string _movieCast = "";
        private string _movieURL = "";
        private string _region = "";

        public int MovieID
        {
            get { return _movieID; }
            set { _movieID = value; }
        }

        public string MovieName
        {
            get { return _movieName; }
            set { _movieName = value; }
        }

        public string MovieCert
        {
            get { return _movieCert; }
            set { _movieCert = value; }
        }

        public string MovieSynopsis
        {
            get { return _movieSynopsis; }
            set { _movieSynopsis = value; }
        }

        public string MovieRuntime
        {
            get { return _movieRuntime; }
            set { _movieRuntime = value; }
        }

        public byte[] MoviePoster
        {
            get { return _moviePoster; }
            set { _moviePoster = value; }
        }

        public string MovieCast
        {
            get { return _movieCast; }
            set { _movieCast = value; }
        }

        public string MovieURL
        {
            get { return _movieURL; }
            set { _movieURL = value; }
        }

        public string Region
        {
            get { return _region; }
            set { _region = value; }
        }

        #endregion

        #region "Database Operations"

        /// <summary>
        /// Calls the database class to save a movie into the database including its poster
        /// </summary>
        /// <returns>Returns whether or not the save was as successful</returns>
        public bool SaveToDatabase()
        {
            // Returns whatever clsDatabase.SaveMovie reports for this movie, poster included.
            return clsDatabase.SaveMovie(this);
        }

        #endregion

        #region "IComparer Implementations" //used to sort an array of these objects

        /// <summary>
        /// Orders by MovieID only; for example, a movie with ID 3 compared to one with ID 7 gives a
        /// value below zero. The argument must be a clsMovie: any other type makes the cast throw
        /// InvalidCastException, and null throws NullReferenceException when its MovieID is read.
        /// </summary>
        public int CompareTo(object mov)
        {
            clsMovie objMov = (clsMovie)mov; //cast to a movie object

            return this.MovieID.CompareTo(objMov.MovieID);
        }

        /// <summary>
        /// Compares only the IDs of the two given movies and ignores this instance and every other
        /// field. Because it takes two arguments, it does not override object.Equals. A null
        /// argument throws NullReferenceException.
        /// </summary>
        public bool Equals(clsMovie x, clsMovie y)
        {
            return x.MovieID == y.MovieID;
        }

        #endregion
    }
}
