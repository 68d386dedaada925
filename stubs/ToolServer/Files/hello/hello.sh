#!/bin/sh
# Leaves started.txt beside itself, so a start can be seen.
date > "$(dirname "$0")/started.txt"
