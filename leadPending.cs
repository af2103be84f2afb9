// Pending (lead): names owned by other areas that the settings store needs before those areas land.
